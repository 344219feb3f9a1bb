using System;

namespace jalvoLio
{
    /// <summary>
    /// Represents an event that is raised when configuration is changed.
    /// </summary>
    public sealed class ConfigurationChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Assigned only in the constructor, so every handler given the same args instance sees the
        /// same changed type.
        /// </summary>
        readonly ConfigurationType _type;

        /// <summary>
        /// Instantiates an object of type <see cref="ConfigurationChangedEventArgs"/> class.
        /// </summary>
        /// <param name="type">The <see cref="ConfigurationType"/> that was changed.</param>
        public ConfigurationChangedEventArgs(ConfigurationType type)
        {
            _type = type;
        }

        /// <summary>
        /// Gets the <see cref="ConfigurationType"/> that was changed.
        /// </summary>
        public ConfigurationType Type
        {
            get
            {
                return _type;
            }
        }
    }
}

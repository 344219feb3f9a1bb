using System;
using System.Collections.Generic;

namespace jalvoLio.Streaming
{
    /// <summary>
    /// State changed event args
    /// </summary>
    public sealed class StateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The arguments are stored as given, and eventLabels is not copied. A caller that changes
        /// its dictionary later also changes what handlers see, and eventLabels may be null when no
        /// labels are sent.
        /// </summary>
        public StateChangedEventArgs(State oldState, State newState, IReadOnlyDictionary<string, string> eventLabels, long timeDelta)
        {
            _oldState = oldState;
            _newState = newState;
            _timeDelta = timeDelta;
            _eventLabels = eventLabels;
        }

        /// <summary>
        /// State of the player previous to the change
        /// </summary>
        public State OldState => _oldState;

        /// <summary>
        /// State of the player after the change
        /// </summary>
        public State NewState => _newState;

        /// <summary>
        /// Time elapsed since previous playback change. For playing and ad_playing states,
        /// provides the time since playback was resumed. For tt_paused, tt_seeking, ad_paused,
        /// ad_skipping and ad_buffering_a state changes, provides the time since the player was paused.
        /// </summary>
        public long TimeDelta => _timeDelta;

        /// <summary>
        /// List of jalvolio labels to be sent with the event. It is null if there are no labels to be sent.
        /// </summary>
        public IReadOnlyDictionary<string, string> EventLabels => _eventLabels;

        private readonly long _timeDelta;
        private readonly State _oldState;
        private readonly State _newState;
        private readonly IReadOnlyDictionary<string, string> _eventLabels;
    }
}

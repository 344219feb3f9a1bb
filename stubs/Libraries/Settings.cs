// Stand-in for Plugin.Settings (Xam.Plugins.Settings), which NuGet does not serve here:
// values persist as JSON in settings.json under the app's data folder (LocalApplicationData/GalmeDor).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue);
        bool AddOrUpdateValue<T>(string key, T value);
        void Remove(string key);
        void Clear();
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    internal class FileSettings : ISettings
    {
        private readonly object _lock = new object();
        private string _loadedFrom;
        private Dictionary<string, string> _values;

        private static string FilePath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GalmeDor", "settings.json");

        private Dictionary<string, string> Values
        {
            get
            {
                var path = FilePath;
                // Unlike the library, which keeps values in the platform's preferences store, this
                // stub reads a JSON file and loads it again whenever FilePath resolves to another
                // path, so a changed LocalApplicationData folder brings its own values.
                if (_values == null || _loadedFrom != path)
                {
                    _values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                    _loadedFrom = path;
                }
                return _values;
            }
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_loadedFrom));
            File.WriteAllText(_loadedFrom, JsonSerializer.Serialize(_values));
        }

        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            lock (_lock)
            {
                if (!Values.TryGetValue(key, out var text) || text == null)
                    return defaultValue;
                var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                if (type == typeof(DateTime))
                    return (T)(object)DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                if (type.IsEnum)
                    return (T)Enum.Parse(type, text);
                return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
        }

        public bool AddOrUpdateValue<T>(string key, T value)
        {
            lock (_lock)
            {
                Values[key] = value is DateTime d ? d.ToString("o", CultureInfo.InvariantCulture)
                    : Convert.ToString(value, CultureInfo.InvariantCulture);
                Save();
                return true;
            }
        }

        public void Remove(string key)
        {
            lock (_lock)
            {
                if (Values.Remove(key))
                    Save();
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                Values.Clear();
                Save();
            }
        }
    }
}

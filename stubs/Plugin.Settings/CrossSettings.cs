// Stand-in for the Xam.Plugins.Settings plug-in, which is not served here: the platform's key-value
// store, kept in one file in the local application data folder so that values survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Only string, bool and int values, with no Remove, Clear or Contains, unlike the plug-in's
    /// ISettings; values here are kept as strings in a JSON file, not in the platform's
    /// preferences.
    /// </summary>
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool GetValueOrDefault(string key, bool defaultValue);
        int GetValueOrDefault(string key, int defaultValue);
        bool AddOrUpdateValue(string key, string value);
        bool AddOrUpdateValue(string key, bool value);
        bool AddOrUpdateValue(string key, int value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    class FileSettings : ISettings
    {
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "IconMobileApp.settings.json");

        Dictionary<string, string> Load()
        {
            return File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }

        string Get(string key)
        {
            lock (this)
            {
                return Load().TryGetValue(key, out var value) ? value : null;
            }
        }

        bool Set(string key, string value)
        {
            lock (this)
            {
                var values = Load();
                values[key] = value;
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
                return true;
            }
        }

        public string GetValueOrDefault(string key, string defaultValue) => Get(key) ?? defaultValue;
        public bool GetValueOrDefault(string key, bool defaultValue) => Get(key) is string value ? bool.Parse(value) : defaultValue;
        public int GetValueOrDefault(string key, int defaultValue) => Get(key) is string value ? int.Parse(value) : defaultValue;
        public bool AddOrUpdateValue(string key, string value) => Set(key, value);
        public bool AddOrUpdateValue(string key, bool value) => Set(key, value.ToString());
        public bool AddOrUpdateValue(string key, int value) => Set(key, value.ToString());
    }
}

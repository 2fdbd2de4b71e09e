// Stands in for Xam.Plugins.Settings (Plugin.Settings): the app's preferences, which the phone keeps as shared
// preferences in the app's private storage (here a JSON file per preferences file under the --data dir).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Declares only the string and int overloads plus Remove; the library's ISettings also has
    /// overloads for other value types such as bool, long and double, and Contains and Clear.
    /// </summary>
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);

        int GetValueOrDefault(string key, int defaultValue, string fileName = null);

        bool AddOrUpdateValue(string key, string value, string fileName = null);

        bool AddOrUpdateValue(string key, int value, string fileName = null);

        void Remove(string key, string fileName = null);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        static readonly Lazy<ISettings> implementation = new Lazy<ISettings>(() => new SettingsImplementation(), true);

        public static ISettings Current => implementation.Value;
    }

    public class SettingsImplementation : ISettings
    {
        readonly object gate = new object();

        static string FilePath(string fileName)
        {
            string folder = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "shared_prefs");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, (fileName ?? "default") + ".json");
        }

        Dictionary<string, JToken> Load(string fileName)
        {
            string path = FilePath(fileName);
            return File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(path))
                : new Dictionary<string, JToken>();
        }

        T Get<T>(string key, T defaultValue, string fileName)
        {
            lock (gate)
            {
                return Load(fileName).TryGetValue(key, out JToken value) ? value.ToObject<T>() : defaultValue;
            }
        }

        bool Set(string key, JToken value, string fileName)
        {
            lock (gate)
            {
                var values = Load(fileName);
                values[key] = value;
                File.WriteAllText(FilePath(fileName), JsonConvert.SerializeObject(values, Formatting.Indented));
                return true;
            }
        }

        public string GetValueOrDefault(string key, string defaultValue, string fileName = null) => Get(key, defaultValue, fileName);

        public int GetValueOrDefault(string key, int defaultValue, string fileName = null) => Get(key, defaultValue, fileName);

        public bool AddOrUpdateValue(string key, string value, string fileName = null)
        {
            // As on the phone, storing null removes the key.
            if (value == null)
            {
                Remove(key, fileName);
                return true;
            }
            return Set(key, value, fileName);
        }

        public bool AddOrUpdateValue(string key, int value, string fileName = null) => Set(key, value, fileName);

        public void Remove(string key, string fileName = null)
        {
            lock (gate)
            {
                var values = Load(fileName);
                if (values.Remove(key))
                {
                    File.WriteAllText(FilePath(fileName), JsonConvert.SerializeObject(values, Formatting.Indented));
                }
            }
        }
    }
}

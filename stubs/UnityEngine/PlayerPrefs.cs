// Stand-in for UnityEngine.PlayerPrefs: kept in memory and written through to a file in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Store store;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Store Values
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.Ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.Floats.TryGetValue(key, out float value) ? value : defaultValue;

        public static string GetString(string key, string defaultValue = "") =>
            Values.Strings.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            DeleteFromStore(key);
            Values.Ints[key] = value;
            // Each Set writes the whole store to the file at once, whereas Unity keeps changes in
            // memory until Save is called or the application quits.
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            DeleteFromStore(key);
            Values.Floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            DeleteFromStore(key);
            Values.Strings[key] = value;
            Save();
        }

        public static bool HasKey(string key) =>
            Values.Ints.ContainsKey(key) || Values.Floats.ContainsKey(key) || Values.Strings.ContainsKey(key);

        public static void DeleteAll()
        {
            store = new Store();
            File.Delete(FilePath);
        }

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));

        private static void DeleteFromStore(string key)
        {
            Values.Ints.Remove(key);
            Values.Floats.Remove(key);
            Values.Strings.Remove(key);
        }

        private sealed class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }
    }
}

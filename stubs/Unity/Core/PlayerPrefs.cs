// Stand-in for the Unity engine: PlayerPrefs, kept in playerprefs.json under
// Application.persistentDataPath. Loaded on first use, written by Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// The lock lets these methods be called from any thread, whereas Unity's PlayerPrefs
        /// throws when it is called off the main thread.
        /// </summary>
        private static readonly object gate = new object();
        private static Dictionary<string, int> ints;
        private static Dictionary<string, string> strings;
        private static string loadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
        }

        // Loads the file on first use, and again if persistentDataPath has changed since.
        private static void EnsureLoaded()
        {
            string path = FilePath;
            if (path == loadedFrom)
            {
                return;
            }
            loadedFrom = path;
            ints = new Dictionary<string, int>();
            strings = new Dictionary<string, string>();
            if (!File.Exists(path))
            {
                return;
            }
            try
            {
                JsonObject root = JsonNode.Parse(File.ReadAllText(path)) as JsonObject;
                if (root == null)
                {
                    return;
                }
                JsonObject part = root["ints"] as JsonObject;
                if (part != null)
                {
                    foreach (KeyValuePair<string, JsonNode> pair in part)
                    {
                        ints[pair.Key] = pair.Value.GetValue<int>();
                    }
                }
                part = root["strings"] as JsonObject;
                if (part != null)
                {
                    foreach (KeyValuePair<string, JsonNode> pair in part)
                    {
                        strings[pair.Key] = pair.Value.GetValue<string>();
                    }
                }
            }
            catch (System.Exception e)
            {
                Debug.LogWarning("PlayerPrefs file could not be read: " + e.Message);
            }
        }

        private static void RemoveEverywhere(string key)
        {
            ints.Remove(key);
            strings.Remove(key);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            lock (gate)
            {
                EnsureLoaded();
                int value;
                return ints.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static void SetInt(string key, int value)
        {
            lock (gate)
            {
                EnsureLoaded();
                RemoveEverywhere(key);
                ints[key] = value;
            }
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            lock (gate)
            {
                EnsureLoaded();
                string value;
                return strings.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static void SetString(string key, string value)
        {
            lock (gate)
            {
                EnsureLoaded();
                RemoveEverywhere(key);
                strings[key] = value ?? string.Empty;
            }
        }

        public static bool HasKey(string key)
        {
            lock (gate)
            {
                EnsureLoaded();
                return ints.ContainsKey(key) || strings.ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (gate)
            {
                EnsureLoaded();
                RemoveEverywhere(key);
            }
        }

        public static void Save()
        {
            lock (gate)
            {
                EnsureLoaded();
                JsonObject root = new JsonObject();
                JsonObject part = new JsonObject();
                foreach (KeyValuePair<string, int> pair in ints)
                {
                    part[pair.Key] = pair.Value;
                }
                root["ints"] = part;
                part = new JsonObject();
                foreach (KeyValuePair<string, string> pair in strings)
                {
                    part[pair.Key] = pair.Value;
                }
                root["strings"] = part;
                File.WriteAllText(FilePath, root.ToJsonString());
            }
        }
    }
}

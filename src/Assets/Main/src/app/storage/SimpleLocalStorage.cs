/*
 * Saves objects in PlayerPrefs as JSON strings under a key using Newtonsoft.Json, and reads them
 * back by deserializing to the requested type.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Main.src.app.storage {
    public static class SimpleLocalStorage {
        public static void Set(string key, object value) {
            // Reference loops are skipped instead of raising an error during serialization.
            PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
        }

        public static T Get<T>(string key) {
            // A missing key is read as an empty string here, unlike GetOrNull, which checks for
            // the key first.
            string json = PlayerPrefs.GetString(key);
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Returns default for a missing key and also for any parse failure, which is logged rather
        /// than thrown.
        /// </summary>
        public static T GetOrNull<T>(string key) {
            try {
                if (PlayerPrefs.HasKey(key)) {
                    string json = PlayerPrefs.GetString(key);
                    return JsonConvert.DeserializeObject<T>(json);
                }

                return default(T);
            } catch (Exception e) {
                Debug.LogError(e);
                return default(T);
            }
        }

        public static bool Exists(string key) {
            return PlayerPrefs.HasKey(key);
        }

        public static void Delete(string key) {
            PlayerPrefs.DeleteKey(key);
        }
    }
}

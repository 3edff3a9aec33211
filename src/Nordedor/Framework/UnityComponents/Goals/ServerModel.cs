/*
 * Picks a Company by weighted random draw in Init and keeps a ServerConfingVO for it, stored
 * locally under a key built from that company. Init loads the stored config and replaces it with
 * the config bundled in the build when the bundled Version is higher. When TimeManager reports the
 * saved check time as expired, it also requests a config from the server in a coroutine. The
 * response is decrypted and checksummed, adopted only if its Version is higher, and then a new
 * check time is saved. Each adoption goes through SaveToPlayerPrefs, which stores the config and
 * dispatches CurrentServerConfigChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Assets.Main.TicTacToeGlow.src;
using Assets.Main.src.app.storage;
using Newtonsoft.Json;
using strange.extensions.signal.impl;
using Nordedor.Framework.UnityComponents.Goals.Enums;
using Nordedor.Framework.UnityComponents.Goals.server;
using Nordedor.Framework.UnityComponents.Utils;
using Assets.Main.EditorAtributes;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;

namespace Nordedor.Framework.UnityComponents.Goals
{
    public class ServerModel : MonoBehaviour, IInspectable
    {
        /// <summary>
        /// The {0} slot takes the app version and the {1} slot takes the company.
        /// </summary>
        private string ServerURL = "https://server.example/tictactoe/serverConfigv4.php?v={0}&company={1}";


        /// <summary>
        /// The company fills {0}, so each company keeps its own stored config.
        /// </summary>
        public const string CurrentServerConfigName = "CurrentServerConfig_{0}";
        private static string LastCheckTime = "LastCheckTime";
        public static ServerModel Instance = null;
        public ServerConfingVO CurrentServerConfig;
        public Company _CurrentCompany;

        public Signal CurrentServerConfigChanged = new Signal();

        private void Awake()
        {
            Instance = this;
            Init();
            DontDestroyOnLoad(transform.gameObject);
        }

        public void Init()
        {
            // Weights 0.56 and 0.44 choose between the two companies. The draw repeats on every
            // Init, so the stored config read next can differ from one launch to the next.
            _CurrentCompany = ProbabilityItemSelector.Select(new[]{
                new ProbabilityItem<Company>() { Probability = 0.56, Value = Company.ArcadeSystem},
                new ProbabilityItem<Company>() { Probability = 0.44, Value = Company.NORDEDOR}
            }).Value;

            Log.Debug("Server Model Company " + _CurrentCompany + " verion " + SettingsConstats.APP_VERSION);

            // A stored value that fails to load is treated like a missing one and replaced by an
            // empty config.
            try
            {
                CurrentServerConfig = SimpleLocalStorage.Get<ServerConfingVO>(string.Format(CurrentServerConfigName, _CurrentCompany));
            }
            catch (Exception)
            {
                CurrentServerConfig = new ServerConfingVO();
            }

            // Create config if not exists
            if (CurrentServerConfig == null)
            {
                CurrentServerConfig = new ServerConfingVO();
            }

            ServerConfingVO defaultServerConfig = JsonConvert.DeserializeObject<ServerConfingVO>(SettingsConstats.DEFAULT_SERVER_CONFIG.text);
            // The bundled config replaces the stored one only when its version is strictly higher;
            // on equal versions the stored config is kept.
            if (defaultServerConfig.Version > CurrentServerConfig.Version)
            {
                // Build config is newer
                CurrentServerConfig = defaultServerConfig;
                SaveToPlayerPrefs();
            }

            // Check for config update
            var serverCheckSerialize = SimpleLocalStorage.Get<DateTimeSerializeVO>(LastCheckTime);
            // With no saved check time, the current UTC time is what gets passed to
            // TimeManager.IsExpirated.
            if (serverCheckSerialize == null)
            {
                serverCheckSerialize = new DateTimeSerializeVO();
                serverCheckSerialize.DateTime = DateTime.UtcNow;
            }

            if (TimeManager.IsExpirated(serverCheckSerialize.DateTime))
            {
                string serverUrl = string.Format(ServerURL, SettingsConstats.APP_VERSION, _CurrentCompany);
                WWW www = new WWW(serverUrl);
                StartCoroutine(WaitForServerRequest(www));
            }
        }

        private IEnumerator WaitForServerRequest(WWW www)
        {
            // Yielding the WWW suspends the coroutine until the request finishes; only a request
            // with no error reaches decoding.
            yield return www;
            if (www.error == null)
            {
                DecodeServerResponse(www.text);
            }
            else
            {
                Log.Debug(www.error);
            }
        }

        [ShowAsButton("Generate Log")]
        public void LogDefaultServerConfig()
        {
            Log.Debug(SettingsConstats.DEFAULT_SERVER_CONFIG.text.ToString().Replace("\"", "'"));
        }

        private void DecodeServerResponse(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                Debug.LogError("DecodeServerResponse string.IsNullOrEmpty(value)");
                return;
            }

            string decrypted = Decrypt(value, "");

            // Decrypt returns the literal string "false" when its checksum test fails, so a
            // rejected response stops here.
            if (decrypted == "false")
            {
                return;
            }

            ServerConfingVO newConfig = JsonConvert.DeserializeObject<ServerConfingVO>(decrypted);
            if (newConfig.Version > CurrentServerConfig.Version)
            {
                CurrentServerConfig = newConfig;
                SaveToPlayerPrefs();
            }

            // The next check time is saved only after a response passes the checksum, set to 15
            // seconds after now. An empty, failed or rejected response saves nothing, so the
            // stored time stays as it was.
            DateTimeSerializeVO dateToSave = new DateTimeSerializeVO();
            dateToSave.DateTime = DateTime.UtcNow.Add(TimeSpan.FromSeconds(15));
            SimpleLocalStorage.Set(LastCheckTime, dateToSave);
        }

        public void SaveToPlayerPrefs()
        {
            SimpleLocalStorage.Set(string.Format(CurrentServerConfigName, _CurrentCompany), CurrentServerConfig);
            Log.Debug(string.Format(CurrentServerConfigName, _CurrentCompany) + " saved \n" + CurrentServerConfig);
            // Listeners are notified on both the bundled-config path and the server-config path.
            CurrentServerConfigChanged.Dispatch();
        }

        // Metody na desifrovanie json zo servera!!!
        public string Decrypt(string sstring, string key)
        {
            // Input layout, with N as the length of the control alphabet: the first 2N characters
            // encode a pad of N characters, the next 64 are a hex SHA-256 checksum, and the rest
            // is the payload. Each pair of characters decodes to i1*N + i2, where i1 and i2 are
            // the characters' positions in the alphabet.
            string decipher = string.Empty;
            string allControll = "e7NjchMCEGgTpsx3mKXbVPiAqn8DLzWo_6.tvwJQ-R0OUrSak954fd2FYyuH~1lIBZ";
            List<char> listControll = new List<char>(allControll.ToCharArray());
            int allControlLenght = listControll.Count;

            // The key's hex hash supplies the values subtracted from the pad pairs, cycling
            // through its 64 characters.
            List<char> keyList = new List<char>(sha256_hash(key).ToCharArray());
            List<char> originalArray = new List<char>(sstring.Substring((allControlLenght * 2) + 64).ToCharArray());
            List<char> reverseArray = new List<char>(sstring.Substring(0, (allControlLenght * 2)).ToCharArray());
            List<char> nextArray = new List<char> {};
            string checksum = sstring.Substring((allControlLenght * 2), 64);

            int index;
            int cipher;
            string checksumArray = string.Empty;

            // Pad pair k, minus the code of key-hash character k, gives pad character k.
            for (index = 0; index < (allControlLenght * 2); index += 2)
            {
                cipher = listControll.IndexOf(reverseArray[index]) * allControlLenght;
                cipher += listControll.IndexOf(reverseArray[index + 1]);
                cipher -= keyList[(int) Math.Floor((double) (index / 2)) % keyList.Count];
                nextArray.Add((char) cipher);
            }

            // Payload pair k is offset by pad character k mod N. For example, alphabet positions
            // (2, 5) give 2N+5, and the code of that pad character is then subtracted.
            for (index = 0; index < originalArray.Count; index += 2)
            {
                cipher = listControll.IndexOf(originalArray[index]) * allControlLenght;
                cipher += listControll.IndexOf(originalArray[index + 1]);
                cipher -= nextArray[(int) Math.Floor((double) (index / 2)) % allControlLenght];
                // The checksum input is the decoded numbers written in decimal and joined without
                // separators. For example, decoded values 72 and 105 contribute "72105", not two
                // characters.
                checksumArray += cipher;
                decipher += (char) cipher;
            }

            // A mismatch returns the string "false" instead of throwing an exception.
            if (checksum != sha256_hash(checksumArray))
            {
                return "false";
            }

            return decipher;
        }

        /// <summary>
        /// Returns the SHA-256 of the value's UTF-8 bytes as 64 lowercase hex characters, the same
        /// format as the checksum block that Decrypt compares against.
        /// </summary>
        public string sha256_hash(string value)
        {
            StringBuilder Sb = new StringBuilder();

            using (SHA256 hash = new SHA256Managed())
            {
                Encoding enc = Encoding.UTF8;
                byte[] result = hash.ComputeHash(enc.GetBytes(value));

                foreach (byte b in result)
                    Sb.Append(b.ToString("x2"));
            }

            return Sb.ToString();
        }
    }
}

using System;
using System.Collections;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Assets.Main.EditorAtributes;
using Assets.Main.Common.src.GameModels;
using Assets.Main.Common.src.GameModels.server;
using Assets.Main.src.app.components.AdsHelper;
using Assets.Main.src.app.storage;
using Assets.Main.src.app.utils.timeManager;
using Assets.Main.TicTacToeGlow.src;
using Newtonsoft.Json;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Main.Common.src.MonoBehaviours
{
    public class ServerModel : MonoBehaviour,IInspectable
    {
        public const string CurrentServerConfigName = "CurrentServerConfig_{0}";
        private static string LastCheckTime = "LastCheckTime";

        public static ServerModel Instance;

        public ServerConfingVO CurrentServerConfig;
        private string ServerURL = "https://config.example/tictactoe/serverConfigv4.php?v={0}&company={1}";


        public Company _CurrentCompany;
        public Signal CurrentServerConfigChanged = new Signal();

        private void Awake()
        {

            Instance = this;

            Init();
            DontDestroyOnLoad(this.transform.gameObject);
        }



        public void Init()
        {
            _CurrentCompany = ProbabilityItemSelector.Select(new ProbabilityItem<Company>(){
                Probability = 0.56,
                Value = Company.GalmeBex
            }, new ProbabilityItem<Company>(){
                Probability = 0.44,
                Value = Company.NORDEDOR
            }).Value;
            Log.Debug("Server Model Company "+_CurrentCompany +" verion "+ SettingsConstats.APP_VERSION);
            try
            {
                CurrentServerConfig = SimpleLocalStorage.Get<ServerConfingVO>(string.Format(CurrentServerConfigName,_CurrentCompany));
            }
            catch (Exception)
            {
                CurrentServerConfig = new ServerConfingVO();
            }
            if (CurrentServerConfig == null)
            {
                CurrentServerConfig = new ServerConfingVO();
            }
            ServerConfingVO deafultConfiv  =JsonConvert.DeserializeObject<ServerConfingVO>(SettingsConstats.DEFAULT_SERVER_CONFIG.text);


            if (deafultConfiv.Version > CurrentServerConfig.Version)
            {
                CurrentServerConfig = deafultConfiv;
                SaveToPlayerPrefs();
            }

            DateTimeSerializeVO lastCheckTime = SimpleLocalStorage.Get<DateTimeSerializeVO>(LastCheckTime);

            if (lastCheckTime == null)
            {
                lastCheckTime = new DateTimeSerializeVO();
                lastCheckTime.DateTime = DateTime.UtcNow;
            }

            if (TimeManager.IsExpirated(lastCheckTime.DateTime))
            {
                string url = string.Format(ServerURL,SettingsConstats.APP_VERSION,_CurrentCompany);
                WWW www = new WWW(url);
                StartCoroutine(WaitForServerRequest(www));
            }
        }

        private IEnumerator WaitForServerRequest(WWW www)
        {
            yield return www;

            // check for errors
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
            Log.Debug(SettingsConstats.DEFAULT_SERVER_CONFIG.text.ToString().Replace("\"","'"));
        }
        private void DecodeServerResponse(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                Debug.LogError("DecodeServerResponse string.IsNullOrEmpty(value)");
                return;
            }

            string result = Decrypt(value,"");

            if (result == "false")
            {
                return;
            }

            ServerConfingVO serverResponse = JsonConvert.DeserializeObject<ServerConfingVO>(result);
            if (serverResponse.Version > CurrentServerConfig.Version)
            {
                CurrentServerConfig = serverResponse;
                SaveToPlayerPrefs();
            }

           DateTimeSerializeVO lastCheckTime = new DateTimeSerializeVO();
            lastCheckTime.DateTime = DateTime.UtcNow.Add(TimeSpan.FromSeconds(15));
            SimpleLocalStorage.Set(LastCheckTime, lastCheckTime);
        }

        public void SaveToPlayerPrefs()
        {
            SimpleLocalStorage.Set(string.Format(CurrentServerConfigName,_CurrentCompany),CurrentServerConfig);
            Log.Debug(string.Format(CurrentServerConfigName,_CurrentCompany) + " saved \n" +  CurrentServerConfig);
            CurrentServerConfigChanged.Dispatch();
        }


        public string Decrypt(string sstring, string key)
        {
            string decryptedString = string.Empty;
            var chars = new System.Collections.Generic.List<char>("e7NjchMCEGgTpsx3mKXbVPiAqn8DLzWo_6.tvwJQ-R0OUrSak954fd2FYyuH~1lIBZ".ToCharArray());
            int charsLength = chars.Count;
            var keys = new System.Collections.Generic.List<char>(sha256_hash(key).ToCharArray());
            var mergedString = new System.Collections.Generic.List<char>(sstring.Substring(charsLength*2+64).ToCharArray());
            var shakingString = new System.Collections.Generic.List<char>(sstring.Substring(0, charsLength * 2).ToCharArray());
            var shakingStringDecrypt = new System.Collections.Generic.List<char>();
            string shakingKey = sstring.Substring(charsLength*2, 64);
            string checkSum = String.Empty;
            for (int i = 0; i < charsLength*2; i = i + 2)
            {
                int index = chars.IndexOf(shakingString[i])*charsLength;
                index += chars.IndexOf(shakingString[i + 1]);
                index -= keys[(int)(Math.Floor((double)(i / 2))%keys.Count)];
                shakingStringDecrypt.Add((char)index);
            }

            for (int i = 0; i < mergedString.Count; i = i + 2)
            {
                int index = chars.IndexOf(mergedString[i]) * charsLength;
                index += chars.IndexOf(mergedString[i + 1]);
                index -= shakingStringDecrypt[(int)(Math.Floor((double)(i / 2))%charsLength)];
                checkSum += index;
                decryptedString += (char)index;
            }
            if (shakingKey != sha256_hash(checkSum))
            {
                return "false";
            }
            return decryptedString;
        }



        public string sha256_hash(string value)
        {
            StringBuilder Sb = new StringBuilder();

            using (SHA256 hash = SHA256Managed.Create())
            {
                Encoding enc = Encoding.UTF8;
                Byte[] result = hash.ComputeHash(enc.GetBytes(value));

                foreach (Byte b in result)
                    Sb.Append(b.ToString("x2"));
            }

            return Sb.ToString();
        }
    }



}

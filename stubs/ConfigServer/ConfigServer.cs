// Stand-in for the game's remote config server (serverConfigv4.php): a small HTTP server on 127.0.0.1 that answers
// the config request with ServerConfig.json, in the answer format ServerModel decodes (a per-answer key, a SHA-256
// checksum, each character as two symbols of a 66-symbol alphabet).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace ConfigServer
{
    public static class ConfigServer
    {
        private const string Alphabet = "e7NjchMCEGgTpsx3mKXbVPiAqn8DLzWo_6.tvwJQ-R0OUrSak954fd2FYyuH~1lIBZ";

        private static HttpListener s_Listener;

        public static string ConfigFile
        {
            get { return Path.Combine(AppContext.BaseDirectory, "ServerConfig.json"); }
        }

        // Starts serving on a free local port; returns "127.0.0.1:port".
        public static string Start()
        {
            int port = FreePort();
            s_Listener = new HttpListener();
            s_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            s_Listener.Start();
            Task.Run(Serve);
            return "127.0.0.1:" + port;
        }

        public static void Stop()
        {
            if (s_Listener != null)
                s_Listener.Close();
            s_Listener = null;
        }

        private static async Task Serve()
        {
            var listener = s_Listener;
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                byte[] body = Encoding.UTF8.GetBytes(Encode(File.ReadAllText(ConfigFile), string.Empty));
                context.Response.ContentType = "text/plain";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        // The answer: 66 symbol pairs holding the answer's own key (each raised by a character of sha256(key)), the
        // checksum (sha256 of the characters' decimal codes), then the text, each character raised by the answer key.
        public static string Encode(string text, string key)
        {
            int size = Alphabet.Length;
            string keyHash = Sha256(key);
            var random = new Random();
            int[] answerKey = Enumerable.Range(0, size).Select(_ => random.Next(1, 256)).ToArray();

            var sb = new StringBuilder();
            for (int i = 0; i < size; i++)
                AppendPair(sb, answerKey[i] + keyHash[i % keyHash.Length]);
            sb.Append(Sha256(string.Concat(text.Select(c => ((int) c).ToString()))));
            for (int i = 0; i < text.Length; i++)
                AppendPair(sb, text[i] + answerKey[i % size]);
            return sb.ToString();
        }

        private static void AppendPair(StringBuilder sb, int value)
        {
            sb.Append(Alphabet[value / Alphabet.Length]).Append(Alphabet[value % Alphabet.Length]);
        }

        private static string Sha256(string value)
        {
            using (var sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(value)).Select(b => b.ToString("x2")));
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Game.Tests
{
    // Runs the host program as a player would: typed commands on its standard input, the screen on its output.
    public static class HostSession
    {
        public static string NewDataDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ttt-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Run(string dataDir, params string[] commands)
        {
            return RunWith(dataDir, null, commands);
        }

        // The same with one setting of the host's environment, NAME=VALUE (e.g. GAME_OFFLINE=1).
        public static string RunWith(string dataDir, string setting, params string[] commands)
        {
            string hostDll = Path.Combine(AppContext.BaseDirectory, "Host.dll");
            var start = new ProcessStartInfo("dotnet", "\"" + hostDll + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            SetEnvironment(start, dataDir, setting);
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                foreach (var command in commands)
                    process.StandardInput.WriteLine(command);
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                if (!process.WaitForExit(120000))
                    process.Kill();
                return output + error.Result;
            }
        }

        // The host's saved game folder and, where given, one more setting NAME=VALUE.
        internal static void SetEnvironment(ProcessStartInfo start, string dataDir, string setting)
        {
            start.Environment["GAME_DATA_DIR"] = dataDir;
            if (setting != null)
                start.Environment[setting.Split('=')[0]] = setting.Split('=')[1];
        }

        // The lines that a "show" printed: those after the command's echo up to the next echoed command.
        public static string Screen(string output, int showIndex = -1)
        {
            var parts = output.Split(new[] {"> show\n"}, StringSplitOptions.None).Skip(1).ToList();
            string part = showIndex < 0 ? parts.Last() : parts[showIndex];
            int next = part.IndexOf("\n> ", StringComparison.Ordinal);
            return next < 0 ? part : part.Substring(0, next + 1);
        }

        // The saved game (PlayerPrefs) that the host keeps in the data folder.
        public static JObject Prefs(string dataDir)
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(dataDir, "prefs.json")));
        }

        // One saved JSON value of the saved game, by its PlayerPrefs key.
        public static JObject Saved(string dataDir, string key)
        {
            return JObject.Parse((string) Prefs(dataDir)["strings"][key]);
        }
    }
}

namespace Game.Tests
{
    // A host kept running between commands, for jobs whose next step depends on what the screen shows.
    public sealed class LiveHost : System.IDisposable
    {
        private const string Marker = "wait 0";
        private readonly System.Diagnostics.Process m_Process;

        public LiveHost(string dataDir, string setting = null)
        {
            string hostDll = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Host.dll");
            var start = new System.Diagnostics.ProcessStartInfo("dotnet", "\"" + hostDll + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            HostSession.SetEnvironment(start, dataDir, setting);
            m_Process = System.Diagnostics.Process.Start(start);
            Do(Marker);
        }

        // Runs the command; returns what it printed.
        public string Do(string command)
        {
            m_Process.StandardInput.WriteLine(command);
            m_Process.StandardInput.WriteLine(Marker);
            m_Process.StandardInput.Flush();
            var sb = new System.Text.StringBuilder();
            bool started = false;
            string line;
            while ((line = m_Process.StandardOutput.ReadLine()) != null)
            {
                if (line == "> " + Marker && started)
                    break;
                if (line == "> " + command)
                    started = true;
                else if (started)
                    sb.AppendLine(line);
            }

            return sb.ToString();
        }

        public void Dispose()
        {
            m_Process.StandardInput.WriteLine("quit");
            m_Process.StandardInput.Close();
            m_Process.WaitForExit(30000);
            m_Process.Dispose();
        }
    }
}

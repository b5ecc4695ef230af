using System.Diagnostics;
using Newtonsoft.Json.Linq;

namespace MouseMove.Tests
{
    /// <summary>
    /// The plug-in started as the README starts it, in a folder of its own that is both its working
    /// folder and its home, with MOUSEMOVE_WINDOWS naming WindowsFile there. Host events go to its
    /// standard input; every line it prints is collected.
    /// </summary>
    internal sealed class Plugin : IDisposable
    {
        public const string Context = "c1";

        private readonly Process process;
        private readonly List<JObject> lines = new List<JObject>();

        public Plugin()
        {
            Folder = Directory.CreateTempSubdirectory("mousemove-").FullName;
            ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "MouseMove.dll"))
            {
                WorkingDirectory = Folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.Environment["HOME"] = Folder;
            start.Environment["MOUSEMOVE_WINDOWS"] = WindowsFile;
            process = Process.Start(start);
            process.OutputDataReceived += (sender, e) =>
            {
                if (string.IsNullOrWhiteSpace(e.Data)) return;
                lock (lines) lines.Add(JObject.Parse(e.Data));
            };
            process.ErrorDataReceived += (sender, e) =>
            {
                if (string.IsNullOrWhiteSpace(e.Data)) return;
                lock (lines) lines.Add(new JObject { ["stderr"] = e.Data });
            };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        public string Folder { get; }

        public string WindowsFile => Path.Combine(Folder, "windows.tsv");

        public List<JObject> Lines
        {
            get { lock (lines) return lines.ToList(); }
        }

        public void Appear(object settings = null)
        {
            Send(new JObject
            {
                ["event"] = "willAppear",
                ["action"] = "mousemove.multidial",
                ["context"] = Context,
                ["device"] = "d1",
                ["payload"] = new JObject
                {
                    ["controller"] = "Encoder",
                    ["coordinates"] = new JObject { ["column"] = 0, ["row"] = 0 },
                    ["settings"] = settings == null ? new JObject() : JObject.FromObject(settings)
                }
            });
        }

        public void Settings(object settings) => Event("didReceiveSettings", new JObject { ["settings"] = JObject.FromObject(settings) });

        public void Turn(int ticks, bool pressed = false) => Event("dialRotate", new JObject { ["ticks"] = ticks, ["pressed"] = pressed });

        /// <summary>
        /// Presses the dial, holds it for the given time and lets it go.
        /// </summary>
        public void Press(int holdMs = 100)
        {
            Event("dialDown");
            Wait(holdMs);
            Event("dialUp");
        }

        public void Tap(int x, int y, bool hold = false) => Event("touchTap", new JObject { ["tapPos"] = new JArray(x, y), ["hold"] = hold });

        /// <summary>
        /// The plug-in's host pauses before the next event.
        /// </summary>
        public void Wait(int ms) => Send(new JObject { ["event"] = "wait", ["ms"] = ms });

        public void Event(string name, JObject payload = null)
        {
            Send(new JObject { ["event"] = name, ["context"] = Context, ["payload"] = payload ?? new JObject() });
        }

        private void Send(JObject message) => SendLine(message.ToString(Newtonsoft.Json.Formatting.None));

        public void SendLine(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        /// <summary>
        /// Waits until a printed line matches.
        /// </summary>
        public JObject WaitFor(Func<JObject, bool> match, int timeoutMs = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < timeoutMs)
            {
                JObject found = Lines.FirstOrDefault(match);
                if (found != null) return found;
                Thread.Sleep(20);
            }
            throw new TimeoutException("No matching line in:\n" + string.Join("\n", Lines));
        }

        /// <summary>
        /// The action disappears, then the input ends.
        /// </summary>
        public List<JObject> Finish(int waitAfterMs = 0)
        {
            Event("willDisappear");
            if (waitAfterMs > 0) Wait(waitAfterMs);
            return End();
        }

        /// <summary>
        /// The input ends and the plug-in exits.
        /// </summary>
        public List<JObject> End()
        {
            process.StandardInput.Close();
            Assert.True(process.WaitForExit(20000), "The plug-in did not exit");
            process.WaitForExit();
            return Lines;
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill(true);
            process.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Readable views of what the plug-in printed.
    /// </summary>
    internal static class Printed
    {
        /// <summary>
        /// The simulated inputs, as "mouseMove 969,540", "mousePress Left", "keyPress VcA", "wheel -4".
        /// </summary>
        public static List<string> Inputs(this IEnumerable<JObject> lines)
        {
            return lines.Where(x => x["input"] != null).Select(x => (string)x["input"] switch
            {
                "mouseMove" => $"mouseMove {x["x"]},{x["y"]}",
                "wheel" => $"wheel {x["amount"]}",
                string input when input.StartsWith("key") => $"{input} {x["key"]}",
                string input => $"{input} {x["button"]}"
            }).ToList();
        }

        /// <summary>
        /// Error lines of the host, and anything the plug-in wrote to standard error.
        /// </summary>
        public static void AssertNoErrors(this IEnumerable<JObject> lines)
        {
            List<JObject> errors = lines.Where(x => x["error"] != null || x["stderr"] != null).ToList();
            Assert.True(errors.Count == 0, string.Join("\n", errors));
        }

        public static List<JObject> Sent(this IEnumerable<JObject> lines, string eventName) => lines.Where(x => (string)x["event"] == eventName).Select(x => (JObject)x["payload"]).ToList();

        /// <summary>
        /// The texts of the alerts the strip showed.
        /// </summary>
        public static List<string> Alerts(this IEnumerable<JObject> lines) => lines.Sent("setFeedback").Where(x => (bool?)x["alerttext"]?["enabled"] == true).Select(x => (string)x["alerttext"]["value"]).ToList();

        public static JObject LastSaved(this IEnumerable<JObject> lines) => lines.Sent("setSettings").Last();
    }
}

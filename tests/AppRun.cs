using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Device;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Daily.Tests
{
    /// <summary>Drives the app on the console device, as a user does, in a data folder of its own.</summary>
    sealed class AppRun : IDisposable
    {
        public readonly string DataDir;
        public Phone Phone;

        public AppRun(string dataDir = null)
        {
            DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "daily-" + Guid.NewGuid().ToString("N"));
            Phone = new Phone(DataDir);
        }

        public string Screen => Phone.Screen;

        /// <summary>Starts the app and passes the splash screen.</summary>
        public static AppRun Started(string dataDir = null)
        {
            var run = new AppRun(dataDir);
            run.Do("wait 2000");
            return run;
        }

        public string Do(params string[] commands) => commands.Select(Phone.Run).Last();

        /// <summary>The number of the first tappable node whose line holds the text, after the given line.</summary>
        public int Node(string text, string after = null)
        {
            var lines = Screen.Split('\n').SkipWhile(l => after != null && !l.Contains(after));
            var line = lines.FirstOrDefault(l => l.Contains(text) && Regex.IsMatch(l, @"^\s*\[\d+\]"));
            Assert.True(line != null, "no node with " + text + " in\n" + Screen);
            return int.Parse(Regex.Match(line, @"\[(\d+)\]").Groups[1].Value);
        }

        public string Tap(string text, string after = null) => Do("tap " + Node(text, after));
        public string Type(string text, string value) => Do("type " + Node(text) + " " + value);

        public void Dispose() => Phone.Dispose();
    }
}

// Stand-in for BepInEx's logging: named log sources that write one line per message,
// "[Level:Source] message", to the .NET console.
using System.Threading;

namespace BepInEx.Logging
{
    public static class Logger
    {
        public static ManualLogSource CreateLogSource(string sourceName) => new ManualLogSource(sourceName);
    }

    public class ManualLogSource
    {
        private static readonly Lock WriteLock = new Lock();

        public ManualLogSource(string sourceName)
        {
            SourceName = sourceName ?? string.Empty;
        }

        public string SourceName { get; }

        public void LogDebug(object data) => Write("Debug", data);
        public void LogInfo(object data) => Write("Info", data);
        public void LogMessage(object data) => Write("Message", data);
        public void LogWarning(object data) => Write("Warning", data);
        public void LogError(object data) => Write("Error", data);
        public void LogFatal(object data) => Write("Fatal", data);

        /// <summary>
        /// Unlike BepInEx, which passes messages to registered log listeners such as the console
        /// and the log file, this stub prints straight to the console.
        /// </summary>
        private void Write(string level, object data)
        {
            string line = "[" + level + ":" + SourceName + "] " + (data?.ToString() ?? string.Empty);
            lock (WriteLock)
            {
                System.Console.Out.WriteLine(line);
                System.Console.Out.Flush();
            }
        }
    }
}

/*
 * The mod's log for the shared tools. Log stays null until the mod's start calls Init with its own log
 * source, so callers write through Log?.
 */
using BepInEx.Logging;

namespace Belriro.Common.Managers
{
    internal class LogManager
    {
        private readonly ManualLogSource _source;

        private LogManager(ManualLogSource source)
        {
            _source = source;
        }

        public static LogManager? Log { get; private set; }

        public static void Init(ManualLogSource source)
        {
            Log = new LogManager(source);
        }

        public void Error(string message) => _source.LogError(message);
    }
}

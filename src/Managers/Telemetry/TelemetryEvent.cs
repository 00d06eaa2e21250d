using System.Collections.Generic;

namespace Belriro.Common.Managers.Telemetry
{
    /// <summary>
    /// One telemetry event: its name and the parameters sent with it.
    /// </summary>
    internal class TelemetryEvent
    {
        public string Name { get; }
        public Dictionary<string, object> Parameters { get; }

        public TelemetryEvent(string name, Dictionary<string, object> parameters)
        {
            Name = name;
            Parameters = parameters;
        }
    }
}

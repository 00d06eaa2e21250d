// Stand-in for BepInEx's configuration: a text file of "[Section]" headers and "Key = Value"
// lines (each optionally preceded by "## description" comment lines), read on construction,
// with typed entries bound to it that write the file back when their value changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        private readonly Lock _lock = new Lock();

        // Values read from the file, by section and key; kept so that unbound keys survive a save.
        private readonly Dictionary<(string Section, string Key), string> _savedValues = new();

        // Bound entries, in binding order.
        private readonly List<IConfigEntryText> _entries = new();

        public ConfigFile(string configPath, bool saveOnInit)
        {
            if (string.IsNullOrEmpty(configPath)) throw new ArgumentException("A config path is required.", nameof(configPath));
            ConfigFilePath = Path.GetFullPath(configPath);
            Load();
            if (saveOnInit) Save();
        }

        public string ConfigFilePath { get; }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            if (string.IsNullOrWhiteSpace(section)) throw new ArgumentException("A section is required.", nameof(section));
            if (string.IsNullOrWhiteSpace(key)) throw new ArgumentException("A key is required.", nameof(key));
            section = section.Trim();
            key = key.Trim();
            // Unlike BepInEx, which also converts types such as Vector3, Color and
            // KeyboardShortcut, this stub throws for anything but bool, int, float, double, string
            // and enums.
            ConfigValueText.EnsureSupported(typeof(T));

            ConfigEntry<T> entry;
            lock (_lock)
            {
                foreach (IConfigEntryText existing in _entries)
                {
                    if (existing.Section == section && existing.Key == key)
                    {
                        if (existing is ConfigEntry<T> same) return same;
                        throw new InvalidOperationException(
                            $"[{section}] {key} is already bound with type {existing.ValueType.Name}, not {typeof(T).Name}.");
                    }
                }

                entry = new ConfigEntry<T>(this, section, key, defaultValue, description);
                if (_savedValues.TryGetValue((section, key), out string text)
                    && ConfigValueText.TryParse(text, typeof(T), out object parsed))
                {
                    entry.SetLoadedValue((T)parsed);
                }
                _entries.Add(entry);
            }
            Save();
            return entry;
        }

        /// <summary>
        /// Unlike BepInEx, the file written here has no header naming the plug-in and no "# Setting
        /// type" or "# Default value" lines, only "##" description lines.
        /// </summary>
        public void Save()
        {
            lock (_lock)
            {
                // Bound entries first, then values read from the file that nothing has bound.
                var sections = new List<string>();
                var lines = new Dictionary<string, List<string>>();
                void Add(string section, string description, string key, string value)
                {
                    if (!lines.TryGetValue(section, out List<string> list))
                    {
                        list = new List<string>();
                        lines[section] = list;
                        sections.Add(section);
                    }
                    if (list.Count > 0) list.Add(string.Empty);
                    if (!string.IsNullOrEmpty(description))
                    {
                        foreach (string descriptionLine in description.Replace("\r\n", "\n").Split('\n'))
                            list.Add("## " + descriptionLine);
                    }
                    list.Add(key + " = " + value);
                }

                var bound = new HashSet<(string, string)>();
                foreach (IConfigEntryText entry in _entries)
                {
                    bound.Add((entry.Section, entry.Key));
                    Add(entry.Section, entry.Description, entry.Key, entry.ValueText);
                }
                foreach (KeyValuePair<(string Section, string Key), string> saved in _savedValues)
                {
                    if (!bound.Contains(saved.Key)) Add(saved.Key.Section, null, saved.Key.Key, saved.Value);
                }

                var text = new StringBuilder();
                foreach (string section in sections)
                {
                    if (text.Length > 0) text.AppendLine();
                    text.AppendLine("[" + section + "]");
                    text.AppendLine();
                    foreach (string line in lines[section]) text.AppendLine(line);
                }

                string directory = Path.GetDirectoryName(ConfigFilePath);
                if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
                File.WriteAllText(ConfigFilePath, text.ToString(), new UTF8Encoding(false));
            }
        }

        private void Load()
        {
            if (!File.Exists(ConfigFilePath)) return;
            string section = string.Empty;
            foreach (string rawLine in File.ReadAllLines(ConfigFilePath))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith('#')) continue;
                if (line.StartsWith('[') && line.EndsWith(']'))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int equals = line.IndexOf('=');
                if (equals <= 0) continue;
                string key = line.Substring(0, equals).Trim();
                string value = line.Substring(equals + 1).Trim();
                _savedValues[(section, key)] = value;
            }
        }
    }

    public class ConfigEntry<T> : IConfigEntryText
    {
        private readonly ConfigFile _file;
        private T _value;

        internal ConfigEntry(ConfigFile file, string section, string key, T defaultValue, string description)
        {
            _file = file;
            Section = section;
            Key = key;
            Description = description;
            _value = defaultValue;
        }

        /// <summary>
        /// Unlike BepInEx, setting Value here raises no SettingChanged event and checks no
        /// acceptable-value range; a changed value just saves the file.
        /// </summary>
        public T Value
        {
            get => _value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value)) return;
                _value = value;
                _file.Save();
            }
        }

        internal void SetLoadedValue(T value) => _value = value;

        internal string Section { get; }
        internal string Key { get; }
        internal string Description { get; }
        string IConfigEntryText.Section => Section;
        string IConfigEntryText.Key => Key;
        string IConfigEntryText.Description => Description;
        Type IConfigEntryText.ValueType => typeof(T);
        string IConfigEntryText.ValueText => ConfigValueText.Format(_value);
    }

    // What the file needs from an entry of any type.
    internal interface IConfigEntryText
    {
        string Section { get; }
        string Key { get; }
        string Description { get; }
        Type ValueType { get; }
        string ValueText { get; }
    }

    // Text form of the supported value types (bool, int, float, double, string, enums), invariant culture.
    internal static class ConfigValueText
    {
        public static void EnsureSupported(Type type)
        {
            if (type == typeof(bool) || type == typeof(int) || type == typeof(float) || type == typeof(double)
                || type == typeof(string) || type.IsEnum) return;
            throw new NotSupportedException($"Config values of type {type.FullName} are not supported.");
        }

        public static string Format(object value)
        {
            switch (value)
            {
                case null: return string.Empty;
                case bool b: return b ? "true" : "false";
                case IFormattable formattable: return formattable.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }

        public static bool TryParse(string text, Type type, out object value)
        {
            value = null;
            CultureInfo c = CultureInfo.InvariantCulture;
            if (type == typeof(string)) { value = text; return true; }
            if (type == typeof(bool) && bool.TryParse(text, out bool b)) { value = b; return true; }
            if (type == typeof(int) && int.TryParse(text, NumberStyles.Integer, c, out int i)) { value = i; return true; }
            if (type == typeof(float) && float.TryParse(text, NumberStyles.Float, c, out float f)) { value = f; return true; }
            if (type == typeof(double) && double.TryParse(text, NumberStyles.Float, c, out double d)) { value = d; return true; }
            if (type.IsEnum && Enum.TryParse(type, text, true, out object e)) { value = e; return true; }
            return false;
        }
    }
}

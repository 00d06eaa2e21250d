/*
 * Loads the mod's translations: each Translations/<Language>.json file beside the mod's assembly, a flat JSON
 * object of token to text, is added to the mod's CustomLocalization for that language. A mod without the folder
 * has no translations; a file that can't be read is logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Jotunn.Entities;

namespace Belriro.Common.Managers.LocalizationManager
{
    internal static class Localizer
    {
        public static void Init(CustomLocalization localization)
        {
            string folder = Path.Combine(Path.GetDirectoryName(typeof(Localizer).Assembly.Location) ?? string.Empty, "Translations");
            if (!Directory.Exists(folder)) return;

            foreach (string file in Directory.GetFiles(folder, "*.json"))
            {
                try
                {
                    var tokens = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file));
                    if (tokens != null) localization.AddTranslation(Path.GetFileNameWithoutExtension(file), tokens);
                }
                catch (Exception ex)
                {
                    LogManager.Log?.Error($"Localizer: could not read {Path.GetFileName(file)}: {ex.Message}");
                }
            }
        }
    }
}

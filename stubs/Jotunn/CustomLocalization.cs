// Stand-in for Jotunn's custom localization: token translations held per language.
using System;
using System.Collections.Generic;

namespace Jotunn.Entities
{
    public class CustomLocalization
    {
        private readonly Dictionary<string, Dictionary<string, string>> _languages = new();

        // Adds the tokens to the language, replacing any token already there.
        public void AddTranslation(string language, Dictionary<string, string> tokenValues)
        {
            ArgumentException.ThrowIfNullOrEmpty(language);
            ArgumentNullException.ThrowIfNull(tokenValues);
            if (!_languages.TryGetValue(language, out Dictionary<string, string> tokens))
            {
                tokens = new Dictionary<string, string>();
                _languages[language] = tokens;
            }
            foreach (KeyValuePair<string, string> pair in tokenValues) tokens[pair.Key] = pair.Value;
        }

        public bool TryTranslate(string language, string token, out string translation)
        {
            translation = null;
            return language != null && token != null
                && _languages.TryGetValue(language, out Dictionary<string, string> tokens)
                && tokens.TryGetValue(token, out translation);
        }
    }
}

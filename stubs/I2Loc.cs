// A stand-in for I2 Localization, written from its callers: GetTranslation reads the terms of the
// current language from Resources/I2Languages/<language> (a JSON object of term: text).
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private const string CurrentLanguage = "English";
        private static Dictionary<string, string> terms;

        public static string GetTranslation(string Term)
        {
            if (terms == null)
                terms = JsonSerializer.Deserialize<Dictionary<string, string>>(Resources.Load<TextAsset>("I2Languages/" + CurrentLanguage).text);
            string text;
            return terms.TryGetValue(Term, out text) ? text : Term;
        }
    }
}

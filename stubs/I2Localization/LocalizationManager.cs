// Stand-in for I2 Localization (I2.Loc): LocalizationManager reads the terms from Resources/I2Languages.txt.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Terms come from the text asset "I2Languages": one term a line, <c>Term&lt;TAB&gt;text</c>; a category term is written
    /// <c>Category/Term</c>; blank lines and lines starting with # are skipped; <c>\n</c> in a text is a line break. An
    /// optional first line <c>Term&lt;TAB&gt;English&lt;TAB&gt;Arabic...</c> names the language of each text column (without it the
    /// one column is English). A term with no text in the current language falls back to the first language, then to
    /// the term's own name.
    /// </summary>
    public static class LocalizationManager
    {
        private const string AssetName = "I2Languages";
        private const string PrefsKey = "I2 Language";

        private static TextAsset loadedFrom;
        private static List<string> languages = new List<string> { "English" };
        private static Dictionary<string, string[]> terms = new Dictionary<string, string[]>();

        private static readonly Dictionary<string, string> Codes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "English", "en" }, { "Arabic", "ar" }, { "French", "fr" }, { "German", "de" }, { "Spanish", "es" },
            { "Italian", "it" }, { "Portuguese", "pt" }, { "Russian", "ru" }, { "Turkish", "tr" }, { "Chinese", "zh" },
            { "Japanese", "ja" }, { "Korean", "ko" }, { "Polish", "pl" }, { "Dutch", "nl" }, { "Czech", "cs" },
            { "Slovak", "sk" }, { "Hungarian", "hu" }, { "Indonesian", "id" }, { "Hindi", "hi" }, { "Ukrainian", "uk" },
            { "Swedish", "sv" }, { "Romanian", "ro" }, { "Greek", "el" }, { "Hebrew", "he" }, { "Persian", "fa" },
            { "Thai", "th" }, { "Vietnamese", "vi" }
        };

        /// <summary>The language in use: the one last chosen (kept in PlayerPrefs, so a restart keeps it), else English.</summary>
        public static string CurrentLanguage
        {
            get
            {
                string lang = PlayerPrefs.HasKey(PrefsKey) ? PlayerPrefs.GetString(PrefsKey) : null;
                return string.IsNullOrEmpty(lang) ? "English" : lang;
            }
            set
            {
                if (string.IsNullOrEmpty(value)) return;
                PlayerPrefs.SetString(PrefsKey, value);
            }
        }

        public static string CurrentLanguageCode
        {
            get { return GetLanguageCode(CurrentLanguage); }
            set
            {
                foreach (var kv in Codes)
                    if (string.Equals(kv.Value, value, StringComparison.OrdinalIgnoreCase)) { CurrentLanguage = kv.Key; return; }
            }
        }

        public static bool IsRight2Left { get { return false; } }

        public static string GetLanguageCode(string language)
        {
            string code;
            if (language != null && Codes.TryGetValue(language, out code)) return code;
            return string.IsNullOrEmpty(language) ? "en" : language.Substring(0, Math.Min(2, language.Length)).ToLowerInvariant();
        }

        public static List<string> GetAllLanguages()
        {
            Load();
            return new List<string>(languages);
        }

        public static List<string> GetTermsList()
        {
            Load();
            return new List<string>(terms.Keys);
        }

        /// <summary>The term's text in the current language; the term's own name when it has none.</summary>
        public static string GetTranslation(string Term)
        {
            string text;
            return TryGetTranslation(Term, out text) ? text : Term;
        }

        public static string GetTermTranslation(string Term)
        {
            return GetTranslation(Term);
        }

        public static bool TryGetTranslation(string Term, out string Translation)
        {
            Translation = null;
            if (string.IsNullOrEmpty(Term)) return false;
            Load();
            string[] texts;
            if (!terms.TryGetValue(Term, out texts)) return false;
            int col = languages.FindIndex(l => string.Equals(l, CurrentLanguage, StringComparison.OrdinalIgnoreCase));
            if (col >= 0 && col < texts.Length && !string.IsNullOrEmpty(texts[col])) Translation = texts[col];
            else if (texts.Length > 0 && !string.IsNullOrEmpty(texts[0])) Translation = texts[0];
            return Translation != null;
        }

        /// <summary>(Re)reads the term file when the engine hands out a different asset (first use, or after an engine reset).</summary>
        private static void Load()
        {
            var asset = Resources.Load<TextAsset>(AssetName);
            if (ReferenceEquals(asset, loadedFrom) && asset != null) return;
            loadedFrom = asset;
            terms = new Dictionary<string, string[]>();
            languages = new List<string> { "English" };
            if (asset == null) return;

            bool first = true;
            foreach (var raw in asset.text.Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                string[] cols = line.Split('\t');
                if (first && cols.Length > 1 && cols[0].Trim() == "Term")
                {
                    languages = new List<string>();
                    for (int i = 1; i < cols.Length; i++) languages.Add(cols[i].Trim());
                    first = false;
                    continue;
                }
                first = false;
                string term = cols[0].Trim();
                if (term.Length == 0) continue;
                var texts = new string[Math.Max(1, cols.Length - 1)];
                for (int i = 1; i < cols.Length; i++) texts[i - 1] = cols[i].Replace("\\n", "\n");
                terms[term] = texts;
            }
        }
    }

    /// <summary>Offline: the text comes back untranslated.</summary>
    public static class GoogleTranslation
    {
        public static void Translate(string text, string LanguageCodeFrom, string LanguageCodeTo, Action<string> OnTranslationReady)
        {
            if (OnTranslationReady != null) OnTranslationReady(text);
        }
    }
}

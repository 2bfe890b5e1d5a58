// Stand-in for I2 Localization (I2.Loc): a small working replacement reading Resources/I2Languages.csv.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Loads the term table once, on first use of any member, through the Csv parser below, and
    /// keeps the languages, terms and current language as static state that every Localize
    /// component reads. Parameter substitution asks the registered managers from the last added
    /// backwards, takes the first non-null value, and leaves an unresolved {[NAME]} in place.
    /// </summary>
    public delegate void OnLocalizeCallback();

    /// <summary>Supplies values for the {[NAME]} parameters in translations.</summary>
    public interface ILocalizationParamsManager
    {
        string GetParameterValue(string Param);
    }

    /// <summary>
    /// The terms come from Resources/I2Languages.csv beside the program (header: Key, then one
    /// column per language). The first language is the current one until another is set. Setting
    /// CurrentLanguage to another known language re-localizes every active Localize and raises
    /// OnLocalizeEvent. A term missing in the current language gives the first language's text; an
    /// unknown term gives null.
    /// </summary>
    public static class LocalizationManager
    {
        private static List<string> _languages;
        private static Dictionary<string, string[]> _terms;
        private static string _currentLanguage;

        public static event OnLocalizeCallback OnLocalizeEvent;

        public static List<ILocalizationParamsManager> ParamManagers = new List<ILocalizationParamsManager>();

        public static string CurrentLanguage
        {
            get
            {
                Load();
                return _currentLanguage;
            }
            set
            {
                Load();
                int index = FindLanguage(value, true);
                if (index < 0)
                {
                    Debug.LogWarning("Localization: unknown language " + value);
                    return;
                }
                if (_languages[index] == _currentLanguage) return;
                _currentLanguage = _languages[index];
                LocalizeAll(true);
            }
        }

        public static bool IsRight2Left
        {
            get
            {
                string l = CurrentLanguage ?? string.Empty;
                return l.StartsWith("Arabic") || l.StartsWith("Hebrew") || l.StartsWith("Persian") || l.StartsWith("Urdu");
            }
        }

        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true)
        {
            Load();
            return FindLanguage(Language, AllowDiscartingRegion) >= 0;
        }

        /// <summary>The RTL arguments are accepted and change nothing (no right-to-left language is listed).</summary>
        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true)
        {
            Load();
            string[] row;
            if (Term == null || !_terms.TryGetValue(Term, out row)) return null;
            int index = _languages.IndexOf(_currentLanguage);
            string text = index >= 0 && index < row.Length ? row[index] : null;
            if (string.IsNullOrEmpty(text) && row.Length > 0) text = row[0];
            return text;
        }

        /// <summary>Re-localizes every active Localize component, then raises OnLocalizeEvent.</summary>
        public static void LocalizeAll(bool Force = false)
        {
            foreach (var localize in UnityEngine.Object.FindObjectsOfType<Localize>())
            {
                localize.OnLocalize(Force);
            }
            if (OnLocalizeEvent != null) OnLocalizeEvent();
        }

        /// <summary>
        /// Host hook (for EngineHost.Reset): back to the first language, no listeners, no parameter
        /// managers.
        /// </summary>
        internal static void ResetState()
        {
            OnLocalizeEvent = null;
            ParamManagers.Clear();
            if (_languages != null) _currentLanguage = _languages.Count > 0 ? _languages[0] : string.Empty;
        }

        /// <summary>Replaces each {[NAME]} with the value a parameter manager gives for NAME.</summary>
        internal static string ApplyParams(string text)
        {
            if (string.IsNullOrEmpty(text) || text.IndexOf("{[", StringComparison.Ordinal) < 0) return text;
            int start = 0;
            while ((start = text.IndexOf("{[", start, StringComparison.Ordinal)) >= 0)
            {
                int end = text.IndexOf("]}", start, StringComparison.Ordinal);
                if (end < 0) break;
                string name = text.Substring(start + 2, end - start - 2);
                string value = null;
                for (int i = ParamManagers.Count - 1; i >= 0 && value == null; i--)
                {
                    if (ParamManagers[i] != null) value = ParamManagers[i].GetParameterValue(name);
                }
                if (value == null)
                {
                    start = end + 2;
                    continue;
                }
                text = text.Substring(0, start) + value + text.Substring(end + 2);
                start += value.Length;
            }
            return text;
        }

        private static int FindLanguage(string language, bool allowDiscardingRegion)
        {
            if (string.IsNullOrEmpty(language)) return -1;
            for (int i = 0; i < _languages.Count; i++)
            {
                if (string.Equals(_languages[i], language, StringComparison.OrdinalIgnoreCase)) return i;
            }
            if (!allowDiscardingRegion) return -1;
            string bare = WithoutRegion(language);
            for (int i = 0; i < _languages.Count; i++)
            {
                if (string.Equals(WithoutRegion(_languages[i]), bare, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }

        // "English (Canada)" -> "English"
        private static string WithoutRegion(string language)
        {
            int p = language.IndexOfAny(new[] { '(', '[' });
            return (p > 0 ? language.Substring(0, p) : language).Trim();
        }

        private static void Load()
        {
            if (_terms != null) return;
            _languages = new List<string>();
            _terms = new Dictionary<string, string[]>();
            // The real I2 Localization keeps its terms in a LanguageSource asset loaded through
            // Unity's Resources, whereas this stub reads a plain CSV text file from the
            // application's base directory; if the file is missing, there are no languages and the
            // current language stays empty.
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv");
            if (!File.Exists(path))
            {
                Debug.LogError("Localization: terms file not found: " + path);
                _currentLanguage = string.Empty;
                return;
            }
            var rows = Csv.Parse(File.ReadAllText(path));
            if (rows.Count > 0)
            {
                for (int i = 1; i < rows[0].Count; i++) _languages.Add(rows[0][i].Trim());
            }
            for (int r = 1; r < rows.Count; r++)
            {
                var row = rows[r];
                if (row.Count == 0 || string.IsNullOrEmpty(row[0])) continue;
                var texts = new string[_languages.Count];
                for (int i = 0; i < texts.Length; i++) texts[i] = i + 1 < row.Count ? row[i + 1] : string.Empty;
                _terms[row[0]] = texts;
            }
            _currentLanguage = _languages.Count > 0 ? _languages[0] : string.Empty;
        }
    }

    /// <summary>Reads comma separated values: quoted fields may hold commas, line breaks and "" quotes.</summary>
    internal static class Csv
    {
        internal static List<List<string>> Parse(string text)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new System.Text.StringBuilder();
            bool quoted = false;
            bool any = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"')
                    {
                        if (i + 1 < text.Length && text[i + 1] == '"')
                        {
                            field.Append('"');
                            i++;
                        }
                        else
                        {
                            quoted = false;
                        }
                    }
                    else
                    {
                        field.Append(c);
                    }
                    continue;
                }
                if (c == '"')
                {
                    quoted = true;
                    any = true;
                }
                else if (c == ',')
                {
                    row.Add(field.ToString());
                    field.Clear();
                    any = true;
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    if (any || field.Length > 0)
                    {
                        row.Add(field.ToString());
                        rows.Add(row);
                    }
                    row = new List<string>();
                    field.Clear();
                    any = false;
                }
                else
                {
                    field.Append(c);
                    any = true;
                }
            }
            if (any || field.Length > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}

/*
 * Stand-in for the I18NPortable package, which is not served here. It reads the locale files
 * embedded in the app's assembly (resources named "<anything>.Locales.<locale>.txt", one
 * "key = value" a line, "#" starts a comment, "\n" in a value is a line break), translates keys
 * in the current locale, switches the locale and tells listeners through PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace I18NPortable
{
    public class I18N : INotifyPropertyChanged
    {
        public static I18N Current { get; } = new I18N();

        readonly Dictionary<string, Dictionary<string, string>> locales = new Dictionary<string, Dictionary<string, string>>();
        Action<string> logger = text => { };
        string notFoundSymbol = "?";
        string fallbackLocale;
        string locale;

        public event PropertyChangedEventHandler PropertyChanged;

        public I18N SetLogger(Action<string> output) { logger = output; return this; }
        public I18N SetNotFoundSymbol(string symbol) { notFoundSymbol = symbol; return this; }
        public I18N SetFallbackLocale(string code) { fallbackLocale = code; return this; }

        public I18N Init(Assembly assembly)
        {
            locales.Clear();
            foreach (var name in assembly.GetManifestResourceNames().Where(n => n.Contains(".Locales.") && n.EndsWith(".txt")))
            {
                var code = Path.GetFileNameWithoutExtension(name.Substring(name.LastIndexOf(".Locales.") + 9));
                var texts = new Dictionary<string, string>();
                using (var reader = new StreamReader(assembly.GetManifestResourceStream(name)))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        var equals = line.IndexOf('=');
                        if (line.TrimStart().StartsWith("#") || equals < 0)
                            continue;
                        texts[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim().Replace("\\n", "\n");
                    }
                }
                locales[code] = texts;
            }
            Locale = GetDefaultLocale();
            logger("I18N: locales " + string.Join(", ", Languages));
            return this;
        }

        /// <summary>
        /// This stub lists bare locale codes in sorted order, whereas I18NPortable's Languages
        /// gives PortableLanguage entries that carry a locale and a display name.
        /// </summary>
        public List<string> Languages => locales.Keys.OrderBy(k => k).ToList();

        public string GetDefaultLocale()
        {
            var device = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return locales.ContainsKey(device) ? device : fallbackLocale;
        }

        public string Locale
        {
            get { return locale; }
            set
            {
                if (!locales.ContainsKey(value) || value == locale)
                    return;
                locale = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Locale)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
            }
        }

        public string this[string key] => Translate(key);

        string Translate(string key)
        {
            string text;
            foreach (var code in new[] { locale, fallbackLocale })
                if (code != null && locales.TryGetValue(code, out var texts) && texts.TryGetValue(key, out text))
                    return text;
            logger("I18N: key not found: " + key);
            return notFoundSymbol + key + notFoundSymbol;
        }
    }
}

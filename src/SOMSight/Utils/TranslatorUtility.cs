/*
 * Looks an identifier up first in the language's JSON resource file, which is kept in a static
 * cache shared by all instances, and asks translatorMongoService only on a miss.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ISOMSightServices;
using Newtonsoft.Json;
using SOMSightModels.Utils;

namespace SOMSight.Utils
{
    /// <summary>
    /// Translates an identifier from the language's resource file, or from the translations kept in
    /// Mongo when the file lacks it: the language's text, else the default text, else the identifier
    /// </summary>
    public class TranslatorUtility : ITranslatorUtility
    {
        /// <summary>
        /// Keyed by file path; each entry pairs the write time seen at load with the parsed map,
        /// and entries are never removed.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Tuple<DateTime, Dictionary<string, string>>> resourceFiles = new ConcurrentDictionary<string, Tuple<DateTime, Dictionary<string, string>>>();
        private readonly ITranslatorMongoService translatorMongoService;

        public TranslatorUtility(ITranslatorMongoService pTranslatorMongoService)
        {
            translatorMongoService = pTranslatorMongoService;
        }

        public string TranslateTextByIdentifier(string pTextIdentifier, string pLanguageId)
        {
            // Null or empty identifiers return unchanged, with no file or service access.
            if (string.IsNullOrEmpty(pTextIdentifier))
                return pTextIdentifier;

            string _text;
            var _resources = GetResourceFile(pLanguageId);
            if (_resources != null && _resources.TryGetValue(pTextIdentifier, out _text))
                return _text;

            var _translation = translatorMongoService.GetTagsByText(pTextIdentifier);
            if (_translation == null)
                return pTextIdentifier;

            _text = _translation.Traduccions?.FirstOrDefault(x => x.LanguageCode == pLanguageId)?.TranslationText;
            // Example: with no text for pLanguageId the result falls back to DefaultText, and with
            // no DefaultText either, the identifier itself is returned.
            if (string.IsNullOrEmpty(_text))
                _text = string.IsNullOrEmpty(_translation.DefaultText) ? pTextIdentifier : _translation.DefaultText;

            return _text;
        }

        private static Dictionary<string, string> GetResourceFile(string pLanguageId)
        {
            // A null language id maps to the path for string.Empty.
            string _path = TranslationResourceFile.GetPath(pLanguageId ?? string.Empty);
            if (!File.Exists(_path))
                return null;

            DateTime _written = File.GetLastWriteTimeUtc(_path);
            Tuple<DateTime, Dictionary<string, string>> _cached;
            // Any change of write time, older or newer, triggers a reload; concurrent reloads just
            // overwrite each other.
            if (!resourceFiles.TryGetValue(_path, out _cached) || _cached.Item1 != _written)
            {
                // A file holding JSON null yields a null map, which is handled like a missing
                // file; malformed JSON throws.
                _cached = Tuple.Create(_written, JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_path)));
                resourceFiles[_path] = _cached;
            }

            return _cached.Item2;
        }
    }
}

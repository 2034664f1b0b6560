using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ISOMSightRepositories;
using ISOMSightServices;
using Newtonsoft.Json;
using SOMSightModels.Utils;

namespace SOMSightServices
{
    public class TranslatorService : ITranslatorService
    {
        private readonly ITranslatorMongoRepository translatorMongoRepository;

        public TranslatorService(ITranslatorMongoRepository pTranslatorMongoRepository)
        {
            translatorMongoRepository = pTranslatorMongoRepository;
        }

        /// <summary>
        /// Writes every translation's text in the language (else its default text) to the language's resource file
        /// </summary>
        public void SaveTranslationFileObject(string pLanguageId)
        {
            var _texts = new Dictionary<string, string>();
            foreach (var _translation in translatorMongoRepository.GetAll().Where(x => !string.IsNullOrEmpty(x.TextIdentifier)))
            {
                string _text = _translation.Traduccions?.FirstOrDefault(x => x.LanguageCode == pLanguageId)?.TranslationText;
                _texts[_translation.TextIdentifier] = string.IsNullOrEmpty(_text) ? _translation.DefaultText ?? _translation.TextIdentifier : _text;
            }

            string _path = TranslationResourceFile.GetPath(pLanguageId);
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            // written aside and moved in place, so a request reading the file never sees half of it
            string _written = _path + "." + Guid.NewGuid().ToString("N");
            File.WriteAllText(_written, JsonConvert.SerializeObject(_texts, Formatting.Indented));
            if (File.Exists(_path))
                File.Replace(_written, _path, null);
            else
                File.Move(_written, _path);
        }
    }
}

using System;
using System.IO;
using System.Linq;
using ISOMSightRepositories;
using ISOMSightServices;
using Newtonsoft.Json;
using SOMSightModels.Utils;

namespace SOMSightServices
{
    /// <summary>
    /// TranslatorService
    /// </summary>
    public class TranslatorService : ITranslatorService
    {
        private readonly ITranslatorMongoRepository translatorMongoRepository;

        public TranslatorService(ITranslatorMongoRepository pTranslatorMongoRepository)
        {
            translatorMongoRepository = pTranslatorMongoRepository;
        }

        /// <summary>
        /// Writes the language's resource file (TranslationResourceFile) that TranslatorUtility reads: each identifier with its text
        /// in the language, else its DefaultText
        /// </summary>
        public void SaveTranslationFileObject(string pLanguageId)
        {
            var _texts = translatorMongoRepository.GetAll().GroupBy(x => x.TextIdentifier).Select(x => x.First())
                .ToDictionary(x => x.TextIdentifier, x => x.Traduccions?.FirstOrDefault(l => l.LanguageCode == pLanguageId)?.TranslationText ?? x.DefaultText);
            string _path = TranslationResourceFile.GetPath(pLanguageId);
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, JsonConvert.SerializeObject(_texts));
        }
    }
}

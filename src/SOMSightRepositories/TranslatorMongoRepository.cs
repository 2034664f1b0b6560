using System;
using System.Collections.Generic;
using ISOMSightRepositories;
using ISOMSightRepositories.Utils;
using MongoDB.Driver;
using SOMSightModels;

namespace SOMSightRepositories
{
    /// <summary>
    /// Translations kept in the "Translations" collection of the database named in the Mongo connection URL
    /// </summary>
    public class TranslatorMongoRepository : ITranslatorMongoRepository
    {
        public const string COLLECTION = "Translations";

        private readonly IMongoCollection<TranslatorLanguageDTO> translations;

        public TranslatorMongoRepository(IMongoProvider pMongoProvider)
        {
            var _url = new MongoUrl(pMongoProvider.GetMongoConnection());
            translations = new MongoClient(_url).GetDatabase(_url.DatabaseName).GetCollection<TranslatorLanguageDTO>(COLLECTION);
        }

        public TranslatorLanguageDTO GetByTextIdentifier(string pTextIdentifier)
        {
            return translations.Find(x => x.TextIdentifier == pTextIdentifier).FirstOrDefault();
        }

        public List<TranslatorLanguageDTO> GetAll()
        {
            return translations.Find(FilterDefinition<TranslatorLanguageDTO>.Empty).ToList();
        }
    }
}

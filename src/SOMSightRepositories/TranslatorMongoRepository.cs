using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MongoDB.Bson;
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

        public List<TranslatorLanguageDTO> GetLike(string pTextIdentifier, string pDefaultText, string pDescription)
        {
            var _filter = Builders<TranslatorLanguageDTO>.Filter.Empty;
            foreach (var _like in new[] { Tuple.Create("TextIdentifier", pTextIdentifier), Tuple.Create("DefaultText", pDefaultText), Tuple.Create("Description", pDescription) })
                if (!string.IsNullOrEmpty(_like.Item2))
                    _filter &= Builders<TranslatorLanguageDTO>.Filter.Regex(_like.Item1, new BsonRegularExpression(Regex.Escape(_like.Item2), "i"));
            return translations.Find(_filter).SortBy(x => x.TextIdentifier).Limit(20).ToList();
        }
    }
}

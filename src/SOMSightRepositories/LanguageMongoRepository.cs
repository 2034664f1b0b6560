using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightRepositories.Utils;
using MongoDB.Driver;
using SOMSightModels.Translator;

namespace SOMSightRepositories
{
    /// <summary>
    /// Languages kept in the "Languages" collection of the database named in the Mongo connection URL
    /// </summary>
    public class LanguageMongoRepository : ILanguageMongoRepository
    {
        public const string COLLECTION = "Languages";

        private readonly IMongoCollection<NS_tblTranslatorLanguageMongoDTO> languages;

        public LanguageMongoRepository(IMongoProvider pMongoProvider)
        {
            var _url = new MongoUrl(pMongoProvider.GetMongoConnection());
            languages = new MongoClient(_url).GetDatabase(_url.DatabaseName).GetCollection<NS_tblTranslatorLanguageMongoDTO>(COLLECTION);
        }

        public async Task<IEnumerable<NS_tblTranslatorLanguageMongoDTO>> GetActiveLanguagesAsync()
        {
            return await languages.Find(x => x.Status).SortBy(x => x.CodeLanguage).ToListAsync();
        }
    }
}

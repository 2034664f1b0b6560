/*
 * Stores translator languages as MongoDB documents in the Languages collection of the database
 * that the provider's connection URL names. The collection handle is opened once in the
 * constructor and reused by every call. Lookups by id or language code return null when nothing
 * matches, and the write calls report whether a document was matched or removed.
 */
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

        public async Task<IEnumerable<NS_tblTranslatorLanguageMongoDTO>> GetLanguagesAsync(bool pActiveOnly)
        {
            // When pActiveOnly is true, only documents whose Status is true are kept; either way
            // the list is sorted by CodeLanguage.
            return await languages.Find(pActiveOnly ? Builders<NS_tblTranslatorLanguageMongoDTO>.Filter.Where(x => x.Status) : FilterDefinition<NS_tblTranslatorLanguageMongoDTO>.Empty).SortBy(x => x.CodeLanguage).ToListAsync();
        }

        public async Task<int> CountAsync()
        {
            // Counts every document, active or not; the long count is narrowed to int.
            return (int)await languages.CountDocumentsAsync(FilterDefinition<NS_tblTranslatorLanguageMongoDTO>.Empty);
        }

        public Task<NS_tblTranslatorLanguageMongoDTO> GetByIdAsync(Guid pId)
        {
            return languages.Find(x => x.Id == pId).FirstOrDefaultAsync();
        }

        public Task<NS_tblTranslatorLanguageMongoDTO> GetByCodeAsync(string pCodeLanguage)
        {
            return languages.Find(x => x.CodeLanguage == pCodeLanguage).FirstOrDefaultAsync();
        }

        public Task InsertAsync(NS_tblTranslatorLanguageMongoDTO pLanguage)
        {
            return languages.InsertOneAsync(pLanguage);
        }

        public async Task<bool> ReplaceAsync(NS_tblTranslatorLanguageMongoDTO pLanguage)
        {
            // True when a document with this Id exists, even if its content was unchanged, because
            // MatchedCount is used rather than ModifiedCount.
            return (await languages.ReplaceOneAsync(x => x.Id == pLanguage.Id, pLanguage)).MatchedCount > 0;
        }

        public async Task<bool> DeleteAsync(Guid pId)
        {
            return (await languages.DeleteOneAsync(x => x.Id == pId)).DeletedCount > 0;
        }
    }
}

/*
 * Keeps translation classifications in MongoDB. The constructor opens a client from the
 * IMongoProvider connection string and binds the collection. The list and the count share one name
 * filter: a case-insensitive contains match on the regex-escaped text, so a search for 'a.b'
 * matches only a literal dot. New documents get an integer id one above the current highest.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightRepositories.Utils;
using MongoDB.Bson;
using MongoDB.Driver;
using SOMSightModels;

namespace SOMSightRepositories
{
    /// <summary>
    /// Translation classifications kept in the "TranslationClassifications" collection of the database named in the Mongo connection URL
    /// </summary>
    public class TranslationClassificationRepository : ITranslationClassificationRepository
    {
        public const string COLLECTION = "TranslationClassifications";

        /// <summary>
        /// Bound once in the constructor and used by every method.
        /// </summary>
        private readonly IMongoCollection<TranslationClassificationDTO> classifications;

        public TranslationClassificationRepository(IMongoProvider pMongoProvider)
        {
            // The database name is taken from the URL itself, so the connection string must name a
            // database.
            var _url = new MongoUrl(pMongoProvider.GetMongoConnection());
            classifications = new MongoClient(_url).GetDatabase(_url.DatabaseName).GetCollection<TranslationClassificationDTO>(COLLECTION);
        }

        public Task<List<TranslationClassificationDTO>> GetAsync(string pClassification, bool pOnlyActive, int pSkip, int? pLimit)
        {
            // Blank text selects every document.
            var _filter = Filter(pClassification);
            // Only the list narrows to active entries; CountAsync counts with the name filter
            // alone.
            if (pOnlyActive)
                _filter &= Builders<TranslationClassificationDTO>.Filter.Eq(x => x.Status, true);
            // Sorted by Classification, with pSkip documents skipped; a null pLimit returns all
            // the rest.
            return classifications.Find(_filter).SortBy(x => x.Classification).Skip(pSkip).Limit(pLimit).ToListAsync();
        }

        public async Task<int> CountAsync(string pClassification)
        {
            // CountDocumentsAsync returns a long, which is cast to int.
            return (int)await classifications.CountDocumentsAsync(Filter(pClassification));
        }

        public Task<TranslationClassificationDTO> GetByIdAsync(int pId)
        {
            return classifications.Find(x => x.Id == pId).FirstOrDefaultAsync();
        }

        public async Task InsertAsync(TranslationClassificationDTO pClassification)
        {
            // Reads the document with the highest Id. If that Id is 7 the new document gets 8, and
            // an empty collection gives 1.
            var _last = await classifications.Find(FilterDefinition<TranslationClassificationDTO>.Empty).SortByDescending(x => x.Id).FirstOrDefaultAsync();
            pClassification.Id = (_last == null ? 0 : _last.Id) + 1;
            await classifications.InsertOneAsync(pClassification);
        }

        public Task ReplaceAsync(TranslationClassificationDTO pClassification)
        {
            // Replaces the whole document that has the same Id. If no document matches, nothing is
            // written, because no upsert is requested.
            return classifications.ReplaceOneAsync(x => x.Id == pClassification.Id, pClassification);
        }

        private static FilterDefinition<TranslationClassificationDTO> Filter(string pClassification)
        {
            return string.IsNullOrWhiteSpace(pClassification) ? FilterDefinition<TranslationClassificationDTO>.Empty
                : Builders<TranslationClassificationDTO>.Filter.Regex(x => x.Classification, new BsonRegularExpression(Regex.Escape(pClassification.Trim()), "i"));
        }
    }
}

/*
 * Keeps translation texts in MongoDB; each document has a Guid id and a TextIdentifier. The
 * constructor binds the collection from the IMongoProvider connection string. Lookups go by id or
 * by exact identifier. The admin list pages and counts with the shared Filter builder, and GetLike
 * serves partial searches on three text fields. Writes either insert with a new Guid, replace by
 * id, or upsert by identifier.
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
using SOMSightModels.Translator;

namespace SOMSightRepositories
{
    /// <summary>
    /// Translations kept in the "Translations" collection of the database named in the Mongo connection URL
    /// </summary>
    public class TranslatorMongoRepository : ITranslatorMongoRepository
    {
        public const string COLLECTION = "Translations";

        /// <summary>
        /// Bound once in the constructor; every method reads or writes through it.
        /// </summary>
        private readonly IMongoCollection<TranslatorLanguageDTO> translations;

        public TranslatorMongoRepository(IMongoProvider pMongoProvider)
        {
            var _url = new MongoUrl(pMongoProvider.GetMongoConnection());
            translations = new MongoClient(_url).GetDatabase(_url.DatabaseName).GetCollection<TranslatorLanguageDTO>(COLLECTION);
        }

        public TranslatorLanguageDTO GetByTextIdentifier(string pTextIdentifier)
        {
            // Exact, case-sensitive match that returns the first document found, or null.
            return translations.Find(x => x.TextIdentifier == pTextIdentifier).FirstOrDefault();
        }

        public List<TranslatorLanguageDTO> GetAll()
        {
            // Loads the whole collection synchronously and unsorted.
            return translations.Find(FilterDefinition<TranslatorLanguageDTO>.Empty).ToList();
        }

        public Task<TranslatorLanguageDTO> GetByIdAsync(Guid pId)
        {
            return translations.Find(x => x.Id == pId).FirstOrDefaultAsync();
        }

        public Task<List<TranslatorLanguageDTO>> GetAsync(FilterTranslatorDTO pFilter, int pSkip, int? pLimit)
        {
            // Uses the same filter as CountAsync and sorts by TextIdentifier after skipping pSkip;
            // a null pLimit returns all the rest.
            return translations.Find(Filter(pFilter)).SortBy(x => x.TextIdentifier).Skip(pSkip).Limit(pLimit).ToListAsync();
        }

        public async Task<int> CountAsync(FilterTranslatorDTO pFilter)
        {
            // The long document count is cast to int.
            return (int)await translations.CountDocumentsAsync(Filter(pFilter));
        }

        public Task InsertAsync(TranslatorLanguageDTO pTranslator)
        {
            // An id already set by the caller is kept; only Guid.Empty is replaced.
            if (pTranslator.Id == Guid.Empty)
                pTranslator.Id = Guid.NewGuid();
            return translations.InsertOneAsync(pTranslator);
        }

        public Task ReplaceAsync(TranslatorLanguageDTO pTranslator)
        {
            // Replaces the whole document keyed on Id; if no document matches, nothing is written.
            return translations.ReplaceOneAsync(x => x.Id == pTranslator.Id, pTranslator);
        }

        public Task UpsertByTextIdentifierAsync(string pTextIdentifier, TranslatorLanguageDTO pTranslator)
        {
            // Replaces the document whose TextIdentifier equals pTextIdentifier, or inserts
            // pTranslator when none does. pTextIdentifier only picks the target, so the stored
            // TextIdentifier is whatever pTranslator carries.
            return translations.ReplaceOneAsync(x => x.TextIdentifier == pTextIdentifier, pTranslator, new ReplaceOptions { IsUpsert = true });
        }

        private static FilterDefinition<TranslatorLanguageDTO> Filter(FilterTranslatorDTO pFilter)
        {
            var _builder = Builders<TranslatorLanguageDTO>.Filter;
            // With a null filter, the empty definition matches every document.
            var _filter = _builder.Empty;
            if (pFilter == null)
                return _filter;
            // The identifier and default text are case-insensitive contains matches on the
            // trimmed, regex-escaped input, while Classification must match exactly. Each
            // condition present is AND-ed onto the filter.
            if (!string.IsNullOrWhiteSpace(pFilter.TextIdentifier))
                _filter &= _builder.Regex(x => x.TextIdentifier, new BsonRegularExpression(Regex.Escape(pFilter.TextIdentifier.Trim()), "i"));
            if (!string.IsNullOrWhiteSpace(pFilter.DefaultText))
                _filter &= _builder.Regex(x => x.DefaultText, new BsonRegularExpression(Regex.Escape(pFilter.DefaultText.Trim()), "i"));
            if (!string.IsNullOrWhiteSpace(pFilter.Classification))
                _filter &= _builder.Eq(x => x.Classification, pFilter.Classification);
            return _filter;
        }

        public List<TranslatorLanguageDTO> GetLike(string pTextIdentifier, string pDefaultText, string pDescription)
        {
            var _filter = Builders<TranslatorLanguageDTO>.Filter.Empty;
            // Fields are named by string. Each non-empty value is AND-ed as a case-insensitive
            // contains regex, escaped but not trimmed. When all three values are empty, every
            // document qualifies.
            foreach (var _like in new[] { Tuple.Create("TextIdentifier", pTextIdentifier), Tuple.Create("DefaultText", pDefaultText), Tuple.Create("Description", pDescription) })
                if (!string.IsNullOrEmpty(_like.Item2))
                    _filter &= Builders<TranslatorLanguageDTO>.Filter.Regex(_like.Item1, new BsonRegularExpression(Regex.Escape(_like.Item2), "i"));
            // At most 20 results, ordered by TextIdentifier.
            return translations.Find(_filter).SortBy(x => x.TextIdentifier).Limit(20).ToList();
        }
    }
}

/*
 * Stores and looks up translation records through one repository: by id, by TextIdentifier, by a
 * loose text match, or by a filter with optional paging. Updates take the id separately and write
 * it into the record before the replace, so the given id wins over whatever the record carries.
 * Imports upsert keyed on the text identifier. The unpaged and paged reads share one repository
 * query and differ only in skip and take.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using SOMSightModels;
using SOMSightModels.Translator;

namespace SOMSightServices
{
    /// <summary>
    /// Translations kept in Mongo
    /// </summary>
    public class TranslatorMongoService : ITranslatorMongoService
    {
        private readonly ITranslatorMongoRepository translatorMongoRepository;

        public TranslatorMongoService(ITranslatorMongoRepository pTranslatorMongoRepository)
        {
            translatorMongoRepository = pTranslatorMongoRepository;
        }

        public List<TranslatorLanguageDTO> GetTagsLikeText(string pTextIdentifier, string pDefaultText, string pDescription)
        {
            // The three texts go to the repository together, and the result comes back
            // synchronously.
            return translatorMongoRepository.GetLike(pTextIdentifier, pDefaultText, pDescription);
        }

        public Task InsertTranslator(TranslatorLanguageDTO pTranslator)
        {
            return translatorMongoRepository.InsertAsync(pTranslator);
        }

        public Task UpdateTranslatorAsync(Guid pId, TranslatorLanguageDTO pTranslator)
        {
            // Overwrites pTranslator.Id on the caller's object, so the replace targets pId even
            // when the record's own id differs.
            pTranslator.Id = pId;
            return translatorMongoRepository.ReplaceAsync(pTranslator);
        }

        public Task UpsertImportTranslator(string pTextIdentifier, TranslatorLanguageDTO pTranslator)
        {
            return translatorMongoRepository.UpsertByTextIdentifierAsync(pTextIdentifier, pTranslator);
        }

        public async Task<IEnumerable<TranslatorLanguageDTO>> GetTranslatorAsync(FilterTranslatorDTO pFilter)
        {
            // A skip of 0 and a null take ask for every matching record.
            return await translatorMongoRepository.GetAsync(pFilter, 0, null);
        }

        public async Task<IEnumerable<TranslatorLanguageDTO>> GetTranslatorAsync(int pPage, int pPageSize, FilterTranslatorDTO pFilter)
        {
            // Pages start at 1: page 2 of size 50 skips 50 records and takes 50.
            return await translatorMongoRepository.GetAsync(pFilter, (pPage - 1) * pPageSize, pPageSize);
        }

        public Task<int> GetAllNumberOfItemsAsync(FilterTranslatorDTO pFilter)
        {
            return translatorMongoRepository.CountAsync(pFilter);
        }

        public Task<TranslatorLanguageDTO> GetRecordByIdAsync(Guid pId)
        {
            return translatorMongoRepository.GetByIdAsync(pId);
        }

        /// <summary>
        /// The translation whose TextIdentifier is pTextIdentifier, or null
        /// </summary>
        public TranslatorLanguageDTO GetTagsByText(string pTextIdentifier)
        {
            // A null or empty identifier returns null without a repository call.
            return string.IsNullOrEmpty(pTextIdentifier) ? null : translatorMongoRepository.GetByTextIdentifier(pTextIdentifier);
        }
    }
}

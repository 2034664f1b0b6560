/*
 * Declares reads and writes of TranslatorLanguageDTO records, keyed by a Guid id or by a text
 * identifier. Lists can be filtered and optionally paged, with a separate count for the filter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.Translator;

namespace ISOMSightServices
{
    public interface ITranslatorMongoService
    {
        List<TranslatorLanguageDTO> GetTagsLikeText(string pTextIdentifier, string pDefaultText, string pDescription);

        Task InsertTranslator(TranslatorLanguageDTO pTranslator);

        Task UpdateTranslatorAsync(Guid pId, TranslatorLanguageDTO pTranslator);

        /// <summary>
        /// Keyed by the text identifier, not by Guid as UpdateTranslatorAsync is.
        /// </summary>
        Task UpsertImportTranslator(string pTextIdentifier, TranslatorLanguageDTO pTranslator);

        Task<IEnumerable<TranslatorLanguageDTO>> GetTranslatorAsync(FilterTranslatorDTO pFilter);

        /// <summary>
        /// Page and size come before the filter here, the reverse order of the other services'
        /// paged reads.
        /// </summary>
        Task<IEnumerable<TranslatorLanguageDTO>> GetTranslatorAsync(int pPage, int pPageSize, FilterTranslatorDTO pFilter);

        Task<int> GetAllNumberOfItemsAsync(FilterTranslatorDTO pFilter);

        Task<TranslatorLanguageDTO> GetRecordByIdAsync(Guid pId);

        TranslatorLanguageDTO GetTagsByText(string pTextIdentifier);
    }
}

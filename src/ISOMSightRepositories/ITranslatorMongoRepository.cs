using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.Translator;

namespace ISOMSightRepositories
{
    /// <summary>
    /// Translations kept in the Mongo "Translations" collection
    /// </summary>
    public interface ITranslatorMongoRepository
    {
        /// <summary>
        /// The translation whose TextIdentifier is pTextIdentifier, or null
        /// </summary>
        TranslatorLanguageDTO GetByTextIdentifier(string pTextIdentifier);

        /// <summary>
        /// Every translation
        /// </summary>
        List<TranslatorLanguageDTO> GetAll();

        Task<TranslatorLanguageDTO> GetByIdAsync(Guid pId);

        /// <summary>
        /// The translations that pass the filter, ordered by TextIdentifier; pLimit null = all from pSkip on
        /// </summary>
        Task<List<TranslatorLanguageDTO>> GetAsync(FilterTranslatorDTO pFilter, int pSkip, int? pLimit);

        Task<int> CountAsync(FilterTranslatorDTO pFilter);

        Task InsertAsync(TranslatorLanguageDTO pTranslator);

        /// <summary>
        /// Replaces the translation with pTranslator's Id
        /// </summary>
        Task ReplaceAsync(TranslatorLanguageDTO pTranslator);

        /// <summary>
        /// Replaces the translation whose TextIdentifier is pTextIdentifier, inserting it when there is none
        /// </summary>
        Task UpsertByTextIdentifierAsync(string pTextIdentifier, TranslatorLanguageDTO pTranslator);

        /// <summary>
        /// The first translations whose text identifier, default text and description contain the given texts (empty ones match all)
        /// </summary>
        List<TranslatorLanguageDTO> GetLike(string pTextIdentifier, string pDefaultText, string pDescription);
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.Translator;

namespace ISOMSightRepositories
{
    /// <summary>
    /// Languages kept in the Mongo "Languages" collection
    /// </summary>
    public interface ILanguageMongoRepository
    {
        /// <summary>
        /// The languages, only the active ones (Status true) when pActiveOnly, ordered by CodeLanguage
        /// </summary>
        Task<IEnumerable<NS_tblTranslatorLanguageMongoDTO>> GetLanguagesAsync(bool pActiveOnly);

        /// <summary>
        /// The number of languages, active or not
        /// </summary>
        Task<int> CountAsync();

        Task<NS_tblTranslatorLanguageMongoDTO> GetByIdAsync(Guid pId);

        Task<NS_tblTranslatorLanguageMongoDTO> GetByCodeAsync(string pCodeLanguage);

        Task InsertAsync(NS_tblTranslatorLanguageMongoDTO pLanguage);

        /// <summary>
        /// Replaces the language with pLanguage's Id; false when there is none
        /// </summary>
        Task<bool> ReplaceAsync(NS_tblTranslatorLanguageMongoDTO pLanguage);

        /// <summary>
        /// Deletes the language; false when there is none
        /// </summary>
        Task<bool> DeleteAsync(Guid pId);
    }
}

/*
 * Serves the language admin screens over a Mongo-backed language repository. Most methods pass
 * straight through to one repository call. The service itself adds two things on insert: it
 * refuses a duplicate CodeLanguage and gives the document a new Guid. When listing, it passes a
 * flag that picks active languages only or every language.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using SOMSightModels.Translator;

namespace SOMSightServices
{
    /// <summary>
    /// Languages kept in Mongo
    /// </summary>
    public class LanguageMongoService : ILanguageMongoService
    {
        private readonly ILanguageMongoRepository languageMongoRepository;

        public LanguageMongoService(ILanguageMongoRepository pLanguageMongoRepository)
        {
            languageMongoRepository = pLanguageMongoRepository;
        }

        public Task<bool> DeleteLanguage(Guid pId)
        {
            return languageMongoRepository.DeleteAsync(pId);
        }

        /// <summary>
        /// Inserts the language; false when a language with its CodeLanguage exists
        /// </summary>
        public async Task<bool> InsertLanguage(NS_tblTranslatorLanguageMongoDTO pLanguage)
        {
            // CodeLanguage is the language id kept in the session, so a second language with the
            // same code is refused; the lookup runs first, so nothing is written when it returns
            // false.
            if (await languageMongoRepository.GetByCodeAsync(pLanguage.CodeLanguage) != null)
                return false;
            // Whatever Id the caller sent is replaced, so every inserted document gets a new key.
            pLanguage.Id = Guid.NewGuid();
            await languageMongoRepository.InsertAsync(pLanguage);
            return true;
        }

        public Task<bool> UpdateLanguageAdmin(Guid pId, NS_tblTranslatorLanguageMongoNotIdDTO pLanguage)
        {
            // The replacement document holds only pId and these three fields; the repository's
            // result is returned unchanged.
            return languageMongoRepository.ReplaceAsync(new NS_tblTranslatorLanguageMongoDTO { Id = pId, CodeLanguage = pLanguage.CodeLanguage, Language = pLanguage.Language, Status = pLanguage.Status });
        }

        /// <summary>
        /// The active languages, ordered by CodeLanguage
        /// </summary>
        public Task<IEnumerable<NS_tblTranslatorLanguageMongoDTO>> GetLanguagesAsync()
        {
            // true limits the query to active languages, while GetAllLanguagesAsync passes false.
            return languageMongoRepository.GetLanguagesAsync(true);
        }

        /// <summary>
        /// Every language, active or not, ordered by CodeLanguage
        /// </summary>
        public Task<IEnumerable<NS_tblTranslatorLanguageMongoDTO>> GetAllLanguagesAsync()
        {
            return languageMongoRepository.GetLanguagesAsync(false);
        }

        /// <summary>
        /// The number of languages GetAllLanguagesAsync returns
        /// </summary>
        public Task<int> GetAllNumberOfItemsAsync()
        {
            return languageMongoRepository.CountAsync();
        }

        public Task<NS_tblTranslatorLanguageMongoDTO> GetLanguagebyIdAsync(Guid pId)
        {
            return languageMongoRepository.GetByIdAsync(pId);
        }
    }
}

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
            throw new NotImplementedException();
        }

        public Task<bool> InsertLanguage(NS_tblTranslatorLanguageMongoDTO pLanguage)
        {
            throw new NotImplementedException();
        }

        public Task<bool> UpdateLanguageAdmin(Guid pId, NS_tblTranslatorLanguageMongoNotIdDTO pLanguage)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The active languages, ordered by CodeLanguage
        /// </summary>
        public Task<IEnumerable<NS_tblTranslatorLanguageMongoDTO>> GetLanguagesAsync()
        {
            return languageMongoRepository.GetActiveLanguagesAsync();
        }

        public Task<int> GetAllNumberOfItemsAsync()
        {
            throw new NotImplementedException();
        }

        public Task<NS_tblTranslatorLanguageMongoDTO> GetLanguagebyIdAsync(Guid pId)
        {
            throw new NotImplementedException();
        }
    }
}

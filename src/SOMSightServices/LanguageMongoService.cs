using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels.Translator;

namespace SOMSightServices
{
    /// <summary>
    /// LanguageMongoService
    /// </summary>
    public class LanguageMongoService : ILanguageMongoService
    {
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

        public Task<IEnumerable<NS_tblTranslatorLanguageMongoDTO>> GetLanguagesAsync()
        {
            throw new NotImplementedException();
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

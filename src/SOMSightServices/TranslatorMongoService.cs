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
            return translatorMongoRepository.GetLike(pTextIdentifier, pDefaultText, pDescription);
        }

        public Task InsertTranslator(TranslatorLanguageDTO pTranslator)
        {
            throw new NotImplementedException();
        }

        public Task UpdateTranslatorAsync(Guid pId, TranslatorLanguageDTO pTranslator)
        {
            throw new NotImplementedException();
        }

        public Task UpsertImportTranslator(string pTextIdentifier, TranslatorLanguageDTO pTranslator)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<TranslatorLanguageDTO>> GetTranslatorAsync(FilterTranslatorDTO pFilter)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<TranslatorLanguageDTO>> GetTranslatorAsync(int pPage, int pPageSize, FilterTranslatorDTO pFilter)
        {
            throw new NotImplementedException();
        }

        public Task<int> GetAllNumberOfItemsAsync(FilterTranslatorDTO pFilter)
        {
            throw new NotImplementedException();
        }

        public Task<TranslatorLanguageDTO> GetRecordByIdAsync(Guid pId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The translation whose TextIdentifier is pTextIdentifier, or null
        /// </summary>
        public TranslatorLanguageDTO GetTagsByText(string pTextIdentifier)
        {
            return string.IsNullOrEmpty(pTextIdentifier) ? null : translatorMongoRepository.GetByTextIdentifier(pTextIdentifier);
        }
    }
}

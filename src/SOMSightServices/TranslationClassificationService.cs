using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    /// <summary>
    /// TranslationClassificationService
    /// </summary>
    public class TranslationClassificationService : ITranslationClassificationService
    {
        public Task InsertTranslationClassification(TranslationClassificationDTO pClassification)
        {
            throw new NotImplementedException();
        }

        public Task UpdateTranslationClassification(TranslationClassificationDTO pClassification)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<TranslationClassificationDTO>> GetAllActiveClassifications()
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<TranslationClassificationDTO>> GetAllClassifications(FilterTranslationClassificationDTO pFilter, int pPage, int pPageSize)
        {
            throw new NotImplementedException();
        }

        public Task<int> GetAllNumberOfItemsAsync(FilterTranslationClassificationDTO pFilter)
        {
            throw new NotImplementedException();
        }

        public Task<TranslationClassificationDTO> GetTranslationClassificationById(int pId)
        {
            throw new NotImplementedException();
        }
    }
}

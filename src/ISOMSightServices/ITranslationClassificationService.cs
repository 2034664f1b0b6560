/*
 * Declares storage of translation classifications: insert and update of one DTO, all the active
 * ones at once, a filtered page with its total count, and one by int id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightServices
{
    public interface ITranslationClassificationService
    {
        Task InsertTranslationClassification(TranslationClassificationDTO pClassification);

        Task UpdateTranslationClassification(TranslationClassificationDTO pClassification);

        Task<IEnumerable<TranslationClassificationDTO>> GetAllActiveClassifications();

        Task<IEnumerable<TranslationClassificationDTO>> GetAllClassifications(FilterTranslationClassificationDTO pFilter, int pPage, int pPageSize);

        /// <summary>
        /// Takes the same filter as GetAllClassifications but no page or size.
        /// </summary>
        Task<int> GetAllNumberOfItemsAsync(FilterTranslationClassificationDTO pFilter);

        Task<TranslationClassificationDTO> GetTranslationClassificationById(int pId);
    }
}

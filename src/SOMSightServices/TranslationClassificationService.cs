/*
 * Inserts, replaces and reads translation classifications through one repository. Its GetAsync
 * takes a name filter, an active-only flag, a skip and a take. Listing the active classifications
 * passes no filter, true, a skip of 0 and no take. The grid listing passes the filter's
 * Classification, false, and a skip and take derived from the page. The count uses the same
 * Classification filter, so a page and its total agree.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    /// <summary>
    /// Translation classifications kept in Mongo
    /// </summary>
    public class TranslationClassificationService : ITranslationClassificationService
    {
        private readonly ITranslationClassificationRepository translationClassificationRepository;

        public TranslationClassificationService(ITranslationClassificationRepository pTranslationClassificationRepository)
        {
            translationClassificationRepository = pTranslationClassificationRepository;
        }

        public Task InsertTranslationClassification(TranslationClassificationDTO pClassification)
        {
            return translationClassificationRepository.InsertAsync(pClassification);
        }

        public Task UpdateTranslationClassification(TranslationClassificationDTO pClassification)
        {
            return translationClassificationRepository.ReplaceAsync(pClassification);
        }

        public async Task<IEnumerable<TranslationClassificationDTO>> GetAllActiveClassifications()
        {
            // No filter, active only, starting at the first row, with no limit on the number
            // returned.
            return await translationClassificationRepository.GetAsync(null, true, 0, null);
        }

        public async Task<IEnumerable<TranslationClassificationDTO>> GetAllClassifications(FilterTranslationClassificationDTO pFilter, int pPage, int pPageSize)
        {
            // Pages start at 1: page 3 of size 20 skips (3 - 1) × 20 = 40 rows and takes 20.
            return await translationClassificationRepository.GetAsync(pFilter.Classification, false, (pPage - 1) * pPageSize, pPageSize);
        }

        public Task<int> GetAllNumberOfItemsAsync(FilterTranslationClassificationDTO pFilter)
        {
            // Only the Classification part of the filter is counted, matching what the listing
            // filters on.
            return translationClassificationRepository.CountAsync(pFilter.Classification);
        }

        public Task<TranslationClassificationDTO> GetTranslationClassificationById(int pId)
        {
            return translationClassificationRepository.GetByIdAsync(pId);
        }
    }
}

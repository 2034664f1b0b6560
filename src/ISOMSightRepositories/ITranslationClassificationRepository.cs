using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// Translation classifications kept in the Mongo "TranslationClassifications" collection
    /// </summary>
    public interface ITranslationClassificationRepository
    {
        /// <summary>
        /// The classifications containing pClassification (all when empty), only the active ones when asked, ordered by Classification
        /// </summary>
        Task<List<TranslationClassificationDTO>> GetAsync(string pClassification, bool pOnlyActive, int pSkip, int? pLimit);

        Task<int> CountAsync(string pClassification);

        Task<TranslationClassificationDTO> GetByIdAsync(int pId);

        /// <summary>
        /// Inserts the classification with the next Id
        /// </summary>
        Task InsertAsync(TranslationClassificationDTO pClassification);

        Task ReplaceAsync(TranslationClassificationDTO pClassification);
    }
}

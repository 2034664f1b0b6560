/*
 * Defines recommendation storage that filters by example entity for paging and counting, supports
 * CRUD by id, and reads DTOs by assessment type, mode and maturity level code.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.DTOs;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IRecommendationRepository: the recommendations of NS_TblRecommendation
    /// </summary>
    public interface IRecommendationRepository
    {
        /// <summary>
        /// The filter is the entity type itself, and CountAsync takes the same filter, so the two
        /// calls together give page totals.
        /// </summary>
        Task<IEnumerable<NS_TblRecommendation>> GetPageAsync(int pPage, int pPageSize, NS_TblRecommendation pFilter);

        Task<int> CountAsync(NS_TblRecommendation pFilter);

        Task<NS_TblRecommendation> GetByIdAsync(int pId);

        Task InsertAsync(NS_TblRecommendation pRecommendation);

        Task UpdateAsync(NS_TblRecommendation pRecommendation);

        /// <summary>
        /// Returns a bool to report whether the delete happened.
        /// </summary>
        Task<bool> DeleteAsync(int pId);

        /// <summary>
        /// Matches on a maturity level code string rather than an id, scoped by type and mode.
        /// </summary>
        Task<IEnumerable<RecommendationDTO>> GetByMaturityLevelAsync(int pAssessmentTypeId, int pAssessmentMode, string pMaturityLevelCode);
    }
}

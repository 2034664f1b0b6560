/*
 * Manages recommendations: create, update, delete with a bool result, paged listing by assessment
 * type and filter, a count, and a read by id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightServices
{
    public interface IAssessmentRecommendationService
    {
        Task CreateAssessmentRecommendation(NS_TblRecommendation pRecommendation);

        Task UpdateRecommendation(NS_TblRecommendation pRecommendation);

        Task<bool> DeleteAssementRecommendation(int pId);

        /// <summary>
        /// Paging is scoped by assessment type as well as by the example filter.
        /// </summary>
        Task<IEnumerable<NS_TblRecommendation>> GetAssessmentsBasicRecommendations(int pPage, int pPageSize, int pAssessmentTypeId, NS_TblRecommendation pFilter);

        /// <summary>
        /// Takes only the filter without the assessment type, so its total may not match a
        /// type-scoped page.
        /// </summary>
        Task<int> GetAllNumberOfItemsAsync(NS_TblRecommendation pFilter);

        Task<NS_TblRecommendation> GetRecommendationById(int pId);
    }
}

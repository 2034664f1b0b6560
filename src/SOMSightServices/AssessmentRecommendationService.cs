/*
 * Creates, updates, deletes, counts and pages recommendation records by forwarding each call to
 * the recommendation repository. No state is kept between calls.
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
    /// AssessmentRecommendationService: the recommendations shown in the reports, by assessment type, mode and maturity level
    /// </summary>
    public class AssessmentRecommendationService : IAssessmentRecommendationService
    {
        private readonly IRecommendationRepository recommendationRepository;

        public AssessmentRecommendationService(IRecommendationRepository pRecommendationRepository)
        {
            recommendationRepository = pRecommendationRepository;
        }

        public Task CreateAssessmentRecommendation(NS_TblRecommendation pRecommendation)
        {
            return recommendationRepository.InsertAsync(pRecommendation);
        }

        public Task UpdateRecommendation(NS_TblRecommendation pRecommendation)
        {
            return recommendationRepository.UpdateAsync(pRecommendation);
        }

        public Task<bool> DeleteAssementRecommendation(int pId)
        {
            return recommendationRepository.DeleteAsync(pId);
        }

        public Task<IEnumerable<NS_TblRecommendation>> GetAssessmentsBasicRecommendations(int pPage, int pPageSize, int pAssessmentTypeId, NS_TblRecommendation pFilter)
        {
            // Writes the type into the caller's own filter object, so pFilter must not be null. A
            // later GetAllNumberOfItemsAsync call with the same filter object carries this type
            // with it.
            pFilter.AssessmentTypeId = pAssessmentTypeId;
            return recommendationRepository.GetPageAsync(pPage, pPageSize, pFilter);
        }

        public Task<int> GetAllNumberOfItemsAsync(NS_TblRecommendation pFilter)
        {
            // Counts with whatever AssessmentTypeId the filter already holds; unlike the paging
            // method, nothing sets it here.
            return recommendationRepository.CountAsync(pFilter);
        }

        public Task<NS_TblRecommendation> GetRecommendationById(int pId)
        {
            return recommendationRepository.GetByIdAsync(pId);
        }
    }
}

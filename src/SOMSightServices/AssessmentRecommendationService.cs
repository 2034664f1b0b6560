using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    /// <summary>
    /// AssessmentRecommendationService
    /// </summary>
    public class AssessmentRecommendationService : IAssessmentRecommendationService
    {
        public Task CreateAssessmentRecommendation(NS_TblRecommendation pRecommendation)
        {
            throw new NotImplementedException();
        }

        public Task UpdateRecommendation(NS_TblRecommendation pRecommendation)
        {
            throw new NotImplementedException();
        }

        public Task<bool> DeleteAssementRecommendation(int pId)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<NS_TblRecommendation>> GetAssessmentsBasicRecommendations(int pPage, int pPageSize, int pAssessmentTypeId, NS_TblRecommendation pFilter)
        {
            throw new NotImplementedException();
        }

        public Task<int> GetAllNumberOfItemsAsync(NS_TblRecommendation pFilter)
        {
            throw new NotImplementedException();
        }

        public Task<NS_TblRecommendation> GetRecommendationById(int pId)
        {
            throw new NotImplementedException();
        }
    }
}

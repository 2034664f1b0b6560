using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.DTOs;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IRecommendationRepository
    /// </summary>
    public interface IRecommendationRepository
    {
        Task<IEnumerable<RecommendationDTO>> GetByMaturityLevelAsync(int pAssessmentTypeId, int pAssessmentMode, string pMaturityLevelCode);
    }
}

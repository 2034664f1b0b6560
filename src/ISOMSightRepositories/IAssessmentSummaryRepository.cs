using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.DTOs;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IAssessmentSummaryRepository: the summaries of the users
    /// </summary>
    public interface IAssessmentSummaryRepository
    {
        Task<IEnumerable<AssessmentSummaryDTO>> GetAllAsync(Guid pTenantId, Guid pUserId, bool pIsTemp);

        AssessmentSummaryDTO Get(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, bool pIsTemp);

        Task UpdateAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, string pSet, object pValue = null);
    }
}

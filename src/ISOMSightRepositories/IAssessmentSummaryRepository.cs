using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.DTOs;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IAssessmentSummaryRepository: the assessments of the users (NS_TblAssessmentSummary)
    /// </summary>
    public interface IAssessmentSummaryRepository
    {
        Task<IEnumerable<AssessmentSummaryDTO>> GetByUserAsync(Guid pTenantId, Guid pUserId);
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.DTOs;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IAssessmentSummaryRepository
    /// </summary>
    public interface IAssessmentSummaryRepository
    {
        Task<IEnumerable<AssessmentSummaryDTO>> GetAsync(Guid? pTenantId, Guid pUserId, int? pAssessmentTypeId = null, int? pAssessmentVersion = null, int? pAssessmentMode = null);

        Task UpdateAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, string pSet, object pValue = null);
    }
}

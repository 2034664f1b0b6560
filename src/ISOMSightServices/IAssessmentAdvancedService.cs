/*
 * Produces a Word download of an advanced assessment for a user, tenant, type, version, mode,
 * server path and language.
 */
using System;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightServices
{
    public interface IAssessmentAdvancedService
    {
        Task<DownloadAssessmentWordDTO> DownloadAssessmentsWordAsync(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, string pServerPath, string pLanguageId);
    }
}

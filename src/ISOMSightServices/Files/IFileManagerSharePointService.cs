/*
 * Stores assessment files in SharePoint keyed by user, tenant, assessment type and version. It can
 * save, download as bytes, or delete them.
 */
using System;
using System.Threading.Tasks;
using SOMSightModels.Files;

namespace ISOMSightServices.Files
{
    public interface IFileManagerSharePointService
    {
        Task DeleteFileByTenantAsync(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion);

        Task<byte[]> DownloadFileByTenantAsync(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion);

        /// <summary>
        /// Returns a string result for the saved file.
        /// </summary>
        Task<string> SaveFileByTenantAsync(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion, FileDTO pFile);
    }
}

/*
 * Keeps per-user report PDFs in SharePoint through the injected provider. Every call derives the
 * folder and file name from the user, tenant, assessment type and version in the same way, so
 * save, download and delete address the same item. The provider's calls are synchronous, and their
 * results are wrapped in completed tasks. Only the save path catches failures.
 */
using System;
using System.Threading.Tasks;
using ISOMSightRepositories.Sharepoint;
using ISOMSightServices.Files;
using SOMSightModels.Files;

namespace SOMSightServices.Files
{
    /// <summary>
    /// FileManagerSharePointService: the advanced recommendations report of a user's assessment version, kept in
    /// the document library as Recommendations/&lt;tenant&gt;/&lt;user&gt;/&lt;type&gt;_&lt;version&gt;.pdf
    /// </summary>
    public class FileManagerSharePointService : IFileManagerSharePointService
    {
        private readonly ISharePointProvider sharePointProvider;

        public FileManagerSharePointService(ISharePointProvider pSharePointProvider)
        {
            sharePointProvider = pSharePointProvider;
        }

        /// <summary>
        /// The arguments come in as (user, tenant), but the path puts tenant first: tenant A and
        /// user B give Recommendations/A/B.
        /// </summary>
        private static string Folder(Guid pUserId, Guid pTenantId) => "Recommendations/" + pTenantId + "/" + pUserId;

        /// <summary>
        /// Assessment type 3, version 2 gives 3_2.pdf.
        /// </summary>
        private static string FileName(int pAssessmentTypeId, int pAssessmentVersion) => pAssessmentTypeId + "_" + pAssessmentVersion + ".pdf";

        public Task DeleteFileByTenantAsync(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion)
        {
            // The method is not async, so provider errors are thrown directly from this call
            // rather than returned as a faulted task.
            sharePointProvider.DeleteFile(Folder(pUserId, pTenantId) + "/" + FileName(pAssessmentTypeId, pAssessmentVersion));
            return Task.CompletedTask;
        }

        public Task<byte[]> DownloadFileByTenantAsync(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion)
        {
            return Task.FromResult(sharePointProvider.DownloadFile(Folder(pUserId, pTenantId) + "/" + FileName(pAssessmentTypeId, pAssessmentVersion)));
        }

        /// <summary>
        /// Stores the file; gives the saved file's name, or null when the library refuses it
        /// </summary>
        public Task<string> SaveFileByTenantAsync(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion, FileDTO pFile)
        {
            // Every exception becomes a null result, including one from a null pFile. Callers must
            // check for null instead of catching.
            try
            {
                sharePointProvider.UploadFile(Folder(pUserId, pTenantId), FileName(pAssessmentTypeId, pAssessmentVersion), pFile.InputStream);
                // Only the bare file name is returned, not the folder path.
                return Task.FromResult(FileName(pAssessmentTypeId, pAssessmentVersion));
            }
            catch (Exception)
            {
                return Task.FromResult<string>(null);
            }
        }
    }
}

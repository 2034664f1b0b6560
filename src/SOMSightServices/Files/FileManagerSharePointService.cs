using System;
using System.Threading.Tasks;
using ISOMSightServices.Files;
using SOMSightModels.Files;

namespace SOMSightServices.Files
{
    public class FileManagerSharePointService : IFileManagerSharePointService
    {
        public Task DeleteFileByTenantAsync(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion)
        {
            throw new NotImplementedException();
        }

        public Task<byte[]> DownloadFileByTenantAsync(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion)
        {
            throw new NotImplementedException();
        }

        public Task<string> SaveFileByTenantAsync(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion, FileDTO pFile)
        {
            throw new NotImplementedException();
        }
    }
}

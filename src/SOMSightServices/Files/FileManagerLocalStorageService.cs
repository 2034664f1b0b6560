using System;
using System.Threading.Tasks;
using ISOMSightServices.Files;
using SOMSightModels.Files;
using SOMSightModels.SAMLive;

namespace SOMSightServices.Files
{
    /// <summary>
    /// FileManagerLocalStorageService
    /// </summary>
    public class FileManagerLocalStorageService : IFileManagerLocalStorageService
    {
        public Task SaveImageAsync(int pId, string pServerPath, FileDTO pFile, string pStandardFileName)
        {
            throw new NotImplementedException();
        }

        public Task SaveModuleImageAsync(Guid pTenantId, string pServerPath, FileDTO pFile, int pModuleId)
        {
            throw new NotImplementedException();
        }

        public Task SaveTenantFaviconAsync(Guid pTenantId, string pServerPath, FileDTO pFile)
        {
            throw new NotImplementedException();
        }

        public Task SaveTenantMainLogoAsync(Guid pTenantId, string pServerPath, FileDTO pFile)
        {
            throw new NotImplementedException();
        }

        public Task<DownloadFileDTO> GetDataProtectionByTenantAndLaguageAsync(Guid pTenantId, string pServerPath, string pLanguageId)
        {
            throw new NotImplementedException();
        }

        public Task<DownloadFileDTO> GetTermsAndConditionsByTenantAndLaguageAsync(Guid pTenantId, string pServerPath, string pLanguageId)
        {
            throw new NotImplementedException();
        }

        public Task<string> GetFileUrlRequestAsync(int pId, string pServerPath, string pFileName)
        {
            throw new NotImplementedException();
        }

        public Task<string> GetTenantFaviconUrlAsync(Guid pTenantId, string pServerPath, string pTenantSubdomain)
        {
            throw new NotImplementedException();
        }

        public Task<string> GetTenantMainLogoUrlAsync(Guid pTenantId, string pServerPath, string pTenantSubdomain)
        {
            throw new NotImplementedException();
        }

        public Task<string> GetTenantModuleLogoPathAsync(Guid pTenantId, int pModuleId, string pServerPath, string pSubdomain)
        {
            throw new NotImplementedException();
        }

        public Task<string> GetTenantSecondaryLogoUrlAsync(Guid pTenantId, string pServerPath, string pTenantSubdomain)
        {
            throw new NotImplementedException();
        }
    }
}

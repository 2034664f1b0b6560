using System;
using System.IO;
using System.Threading.Tasks;
using ISOMSightServices.Files;
using SOMSightModels.Files;
using SOMSightModels.SAMLive;

namespace SOMSightServices.Files
{
    /// <summary>
    /// FileManagerLocalStorageService: files kept under the web root; a tenant's images are
    /// Content/Tenants/&lt;tenant id&gt;/mainlogo.png, secondarylogo.png, favicon.ico, module_&lt;module id&gt;.png, and the site's defaults Content/images/&lt;same name&gt;
    /// </summary>
    public class FileManagerLocalStorageService : IFileManagerLocalStorageService
    {
        public const string TENANTS_FOLDER = "Content/Tenants";
        public const string DEFAULT_IMAGES_FOLDER = "Content/images";
        public const string MAIN_LOGO = "mainlogo.png";
        public const string SECONDARY_LOGO = "secondarylogo.png";
        public const string FAVICON = "favicon.ico";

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
            return Task.FromResult(GetTenantFileUrl(pTenantId, pServerPath, FAVICON));
        }

        public Task<string> GetTenantMainLogoUrlAsync(Guid pTenantId, string pServerPath, string pTenantSubdomain)
        {
            return Task.FromResult(GetTenantFileUrl(pTenantId, pServerPath, MAIN_LOGO));
        }

        public Task<string> GetTenantModuleLogoPathAsync(Guid pTenantId, int pModuleId, string pServerPath, string pSubdomain)
        {
            return Task.FromResult(GetTenantFileUrl(pTenantId, pServerPath, "module_" + pModuleId + ".png"));
        }

        public Task<string> GetTenantSecondaryLogoUrlAsync(Guid pTenantId, string pServerPath, string pTenantSubdomain)
        {
            return Task.FromResult(GetTenantFileUrl(pTenantId, pServerPath, SECONDARY_LOGO));
        }

        /// <summary>
        /// The site-relative URL of the tenant's file when it exists under pServerPath, else that of the default file
        /// </summary>
        private static string GetTenantFileUrl(Guid pTenantId, string pServerPath, string pFileName)
        {
            string _relative = TENANTS_FOLDER + "/" + pTenantId.ToString() + "/" + pFileName;
            if (!string.IsNullOrEmpty(pServerPath) && File.Exists(Path.Combine(pServerPath, _relative.Replace('/', Path.DirectorySeparatorChar))))
                return "/" + _relative;

            return "/" + DEFAULT_IMAGES_FOLDER + "/" + pFileName;
        }
    }
}

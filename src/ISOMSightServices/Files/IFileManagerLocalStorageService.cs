/*
 * Defines tenant file handling on local storage. It covers saving images, module images, favicons
 * and main logos, and returning data protection and terms documents per language. It also builds
 * URLs or paths for stored files and logos. Every member takes pServerPath, so the storage root
 * always comes from the caller.
 */
using System;
using System.Threading.Tasks;
using SOMSightModels.Files;
using SOMSightModels.SAMLive;

namespace ISOMSightServices.Files
{
    public interface IFileManagerLocalStorageService
    {
        /// <summary>
        /// The saved name comes from pStandardFileName, not from the uploaded file.
        /// </summary>
        Task SaveImageAsync(int pId, string pServerPath, FileDTO pFile, string pStandardFileName);

        /// <summary>
        /// Images are stored per tenant and module id.
        /// </summary>
        Task SaveModuleImageAsync(Guid pTenantId, string pServerPath, FileDTO pFile, int pModuleId);

        Task SaveTenantFaviconAsync(Guid pTenantId, string pServerPath, FileDTO pFile);

        Task SaveTenantMainLogoAsync(Guid pTenantId, string pServerPath, FileDTO pFile);

        /// <summary>
        /// The tenant and language id pick which document is returned as download data.
        /// </summary>
        Task<DownloadFileDTO> GetDataProtectionByTenantAndLaguageAsync(Guid pTenantId, string pServerPath, string pLanguageId);

        /// <summary>
        /// Uses the same tenant-plus-language lookup as the data protection document.
        /// </summary>
        Task<DownloadFileDTO> GetTermsAndConditionsByTenantAndLaguageAsync(Guid pTenantId, string pServerPath, string pLanguageId);

        /// <summary>
        /// Returns a URL string for a named file stored under the integer id.
        /// </summary>
        Task<string> GetFileUrlRequestAsync(int pId, string pServerPath, string pFileName);

        /// <summary>
        /// Each tenant URL getter also takes the tenant subdomain to build the address.
        /// </summary>
        Task<string> GetTenantFaviconUrlAsync(Guid pTenantId, string pServerPath, string pTenantSubdomain);

        Task<string> GetTenantMainLogoUrlAsync(Guid pTenantId, string pServerPath, string pTenantSubdomain);

        /// <summary>
        /// Returns a path rather than a URL, keyed by tenant, module and subdomain.
        /// </summary>
        Task<string> GetTenantModuleLogoPathAsync(Guid pTenantId, int pModuleId, string pServerPath, string pSubdomain);

        /// <summary>
        /// A secondary logo can be read here, but this contract has no member that saves one.
        /// </summary>
        Task<string> GetTenantSecondaryLogoUrlAsync(Guid pTenantId, string pServerPath, string pTenantSubdomain);
    }
}

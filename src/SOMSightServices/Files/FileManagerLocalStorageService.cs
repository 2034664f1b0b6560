/*
 * Stores and finds images and PDF documents on the server's local disk, using the caller's
 * pServerPath as the root of every path. Save methods build a folder, create it if missing and
 * stream the upload into a newly created file, overwriting any existing one. Lookup methods test
 * File.Exists and return site-relative URLs that begin with a slash, falling back to shared
 * defaults instead of failing. Document lookups try tenant and language candidates in a fixed
 * order and throw only when none exists. No state is kept between calls; every member works only
 * from its arguments and the constants.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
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
        /// <summary>
        /// The folder constants use '/' so they can go straight into URLs. The tenant helpers swap
        /// it for Path.DirectorySeparatorChar before touching the disk.
        /// </summary>
        public const string TENANTS_FOLDER = "Content/Tenants";
        public const string DEFAULT_IMAGES_FOLDER = "Content/images";
        public const string MAIN_LOGO = "mainlogo.png";
        public const string SECONDARY_LOGO = "secondarylogo.png";
        public const string FAVICON = "favicon.ico";
        /// <summary>
        /// Assessment-type images sit in a subfolder named by the numeric id, with no tenant in the
        /// path, so one set serves every tenant.
        /// </summary>
        public const string ASSESSMENT_TYPES_FOLDER = "Content/AssessmentTypes";
        /// <summary>
        /// The default tenant (www, seeded by db/seed.sql), whose documents serve a tenant without its own
        /// </summary>
        public const string DEFAULT_TENANT_ID = "00000000-0000-0000-0000-000000000001";

        /// <summary>
        /// The file is saved as pStandardFileName plus the upload's lower-cased extension. For
        /// example, FileName "Logo.PNG" with standard name "cover" and id 7 becomes
        /// Content/AssessmentTypes/7/cover.png. A re-upload with the same extension replaces the
        /// file. A different extension leaves the old file beside the new one.
        /// </summary>
        public async Task SaveImageAsync(int pId, string pServerPath, FileDTO pFile, string pStandardFileName)
        {
            var _folder = Path.Combine(pServerPath, ASSESSMENT_TYPES_FOLDER, pId.ToString());
            Directory.CreateDirectory(_folder);
            using (var _file = File.Create(Path.Combine(_folder, pStandardFileName + Path.GetExtension(pFile.FileName).ToLower())))
                await pFile.InputStream.CopyToAsync(_file);
        }

        public Task SaveModuleImageAsync(Guid pTenantId, string pServerPath, FileDTO pFile, int pModuleId)
        {
            // The upload's extension is ignored; the stored name is always module_<id>.png, in the
            // same folder as the tenant's logos.
            return SaveTenantFileAsync(pTenantId, pServerPath, pFile, ModuleImage(pModuleId));
        }

        public Task SaveTenantFaviconAsync(Guid pTenantId, string pServerPath, FileDTO pFile)
        {
            return SaveTenantFileAsync(pTenantId, pServerPath, pFile, FAVICON);
        }

        public Task SaveTenantMainLogoAsync(Guid pTenantId, string pServerPath, FileDTO pFile)
        {
            return SaveTenantFileAsync(pTenantId, pServerPath, pFile, MAIN_LOGO);
        }

        /// <summary>
        /// The work is synchronous and wrapped in a completed task. A missing document throws
        /// FileNotFoundException from this call itself, before any task is returned, rather than as
        /// a faulted task.
        /// </summary>
        public Task<DownloadFileDTO> GetDataProtectionByTenantAndLaguageAsync(Guid pTenantId, string pServerPath, string pLanguageId)
        {
            return Task.FromResult(GetTenantDocument(pTenantId, pServerPath, pLanguageId, "DataProtection"));
        }

        public Task<DownloadFileDTO> GetTermsAndConditionsByTenantAndLaguageAsync(Guid pTenantId, string pServerPath, string pLanguageId)
        {
            return Task.FromResult(GetTenantDocument(pTenantId, pServerPath, pLanguageId, "TermsAndConditions"));
        }

        /// <summary>
        /// A URL comes back only when pFileName is non-empty and the file exists; otherwise the
        /// result is null, with no default image as there is for tenant files. For id 7 and
        /// "cover.png" the result is /Content/AssessmentTypes/7/cover.png.
        /// </summary>
        public Task<string> GetFileUrlRequestAsync(int pId, string pServerPath, string pFileName)
        {
            var _relative = ASSESSMENT_TYPES_FOLDER + "/" + pId + "/" + pFileName;
            return Task.FromResult(!string.IsNullOrEmpty(pFileName) && File.Exists(Path.Combine(pServerPath, _relative)) ? "/" + _relative : null);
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
            return Task.FromResult(GetTenantFileUrl(pTenantId, pServerPath, ModuleImage(pModuleId)));
        }

        public Task<string> GetTenantSecondaryLogoUrlAsync(Guid pTenantId, string pServerPath, string pTenantSubdomain)
        {
            return Task.FromResult(GetTenantFileUrl(pTenantId, pServerPath, SECONDARY_LOGO));
        }

        private static string ModuleImage(int pModuleId)
        {
            // Module 12 gives module_12.png; the save and lookup paths both use this helper, so
            // they always agree on the name.
            return "module_" + pModuleId + ".png";
        }

        /// <summary>
        /// Writes the file as the tenant's file of that name, replacing the one there
        /// </summary>
        private static async Task SaveTenantFileAsync(Guid pTenantId, string pServerPath, FileDTO pFile, string pFileName)
        {
            // The folder name is the tenant Guid's default ToString form, which is lower-case and
            // hyphenated, the same form GetTenantFileUrl builds, so saved files are found again.
            string _folder = Path.Combine(pServerPath, TENANTS_FOLDER.Replace('/', Path.DirectorySeparatorChar), pTenantId.ToString());
            Directory.CreateDirectory(_folder);
            // File.Create truncates an existing file, so the image is replaced in place and its
            // URL does not change.
            using (var _output = File.Create(Path.Combine(_folder, pFileName)))
                await pFile.InputStream.CopyToAsync(_output);
        }

        /// <summary>
        /// The tenant's document in that language: Content/Tenants/&lt;tenant id&gt;/&lt;language id&gt;/&lt;name&gt;.pdf, else the default tenant's in that
        /// language, else the default tenant's in the default language (FileNotFoundException if all are missing)
        /// </summary>
        private static DownloadFileDTO GetTenantDocument(Guid pTenantId, string pServerPath, string pLanguageId, string pName)
        {
            Func<string, string, string> _document = (t, l) => Path.Combine(pServerPath, TENANTS_FOLDER.Replace('/', Path.DirectorySeparatorChar), t, l, pName + ".pdf");
            // The array is built eagerly, so all three paths are combined before any probing. If
            // DefaultLanguage is missing from the app settings, Path.Combine receives null and
            // throws ArgumentNullException. FirstOrDefault(File.Exists) stops at the first hit.
            // For example, tenant T asking for "fr" tries T/fr, then the default tenant's fr, then
            // the default tenant's configured default language.
            string _path = new[] { _document(pTenantId.ToString(), pLanguageId), _document(DEFAULT_TENANT_ID, pLanguageId), _document(DEFAULT_TENANT_ID, ConfigurationManager.AppSettings["DefaultLanguage"]) }.FirstOrDefault(File.Exists);
            if (_path == null)
                throw new FileNotFoundException("The tenant has no " + pName + " document in language " + pLanguageId + ".", _document(pTenantId.ToString(), pLanguageId));
            // FilePath is the absolute disk path that was found. FileName is always the bare
            // <name>.pdf, so the download name is the same whichever fallback served it.
            return new DownloadFileDTO { FilePath = _path, FileName = pName + ".pdf", ContentType = "application/pdf" };
        }

        /// <summary>
        /// The site-relative URL of the tenant's file when it exists under pServerPath, else that of the default file
        /// </summary>
        private static string GetTenantFileUrl(Guid pTenantId, string pServerPath, string pFileName)
        {
            string _relative = TENANTS_FOLDER + "/" + pTenantId.ToString() + "/" + pFileName;
            // An empty or null pServerPath skips the disk check and goes straight to the default.
            // For example, a tenant with no favicon gets /Content/images/favicon.ico.
            if (!string.IsNullOrEmpty(pServerPath) && File.Exists(Path.Combine(pServerPath, _relative.Replace('/', Path.DirectorySeparatorChar))))
                return "/" + _relative;

            // The default URL is returned without checking that the file exists.
            return "/" + DEFAULT_IMAGES_FOLDER + "/" + pFileName;
        }
    }
}

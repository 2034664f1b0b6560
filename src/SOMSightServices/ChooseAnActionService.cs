/*
 * Serves a company's measuring-platform actions: switching SAM360 organisations and users on and
 * off, handing out agent and manual files from the server's folders, and producing sign-in
 * addresses. The sign-in path first looks the user up. For SAMLive it asks for an address
 * directly. For SAM360 it makes sure the user has organisation and user ids, creating and storing
 * any that are missing, and then asks for the address.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ISOMSightRepositories.Users;
using ISOMSightRepositories.Utils;
using ISOMSightServices;
using SOMSightModels.SAMLive;
using SOMSightModels.Shared;
using SOMSightModels.Users;

namespace SOMSightServices
{
    /// <summary>
    /// ChooseAnActionService: the measuring platforms (SAMLive, SAM360) of a company, their agents and manuals
    /// </summary>
    public class ChooseAnActionService : IChooseAnActionService
    {
        private readonly ISAM360Provider sam360Provider;
        private readonly IUserRepository userRepository;

        public ChooseAnActionService(ISAM360Provider pSAM360Provider, IUserRepository pUserRepository)
        {
            sam360Provider = pSAM360Provider;
            userRepository = pUserRepository;
        }

        public Task ActivateSAM360Organisation(int pSAM360OrganisationId)
        {
            return sam360Provider.SetOrganisationActiveAsync(pSAM360OrganisationId, true);
        }

        public Task DeactivateSAM360Organisation(int pSAM360OrganisationId)
        {
            return sam360Provider.SetOrganisationActiveAsync(pSAM360OrganisationId, false);
        }

        public Task DeactivateSAM360User(int pSAM360UserId)
        {
            return sam360Provider.DeactivateUserAsync(pSAM360UserId);
        }

        /// <summary>
        /// The agent (MeasureMyPlatformClients) under pPath/Agents: SAMLive's by its path, SAM360's as bytes
        /// </summary>
        public Task<DownloadFileDTO> GetAgentFileInformationAsync(Guid pUserId, int pAgentId, string pPath)
        {
            // Any id other than SAMLiveAgent gets the name SAM360Agent.zip.
            string _name = (MeasureMyPlatformClients)pAgentId == MeasureMyPlatformClients.SAMLiveAgent ? "SAMLiveAgent.zip" : "SAM360Agent.zip";
            var _file = new DownloadFileDTO { FileName = _name, ContentType = "application/zip", FilePath = Path.Combine(pPath, "Agents", _name) };
            // Only the SAM360 agent is read into memory, and File.ReadAllBytes throws if that file
            // is missing. The SAMLive agent, and any id that matches neither client, is returned
            // by path alone.
            if ((MeasureMyPlatformClients)pAgentId == MeasureMyPlatformClients.SAM360Agent)
                _file.ByteArray = File.ReadAllBytes(_file.FilePath);
            return Task.FromResult(_file);
        }

        /// <summary>
        /// The tenant's manual in the language (Content/Tenants/&lt;tenant&gt;/Manuals/Manual_&lt;id&gt;_&lt;language&gt;.pdf), else App_Data/Manuals/Manual_&lt;id&gt;.pdf
        /// </summary>
        public Task<DownloadFileDTO> GetManualFileInformationAsync(Guid pTenantId, int pManualId, string pServerPath, string pLanguageId)
        {
            string _name = "Manual_" + pManualId + ".pdf";
            // Example: manual 3 with language en tries
            // Content/Tenants/<tenant>/Manuals/Manual_3_en.pdf first.
            string _path = Path.Combine(pServerPath, "Content", "Tenants", pTenantId.ToString(), "Manuals", "Manual_" + pManualId + "_" + pLanguageId + ".pdf");
            // The fallback path is not checked for existence. FileName stays Manual_<id>.pdf in
            // both cases, so the download name never carries the language.
            if (!File.Exists(_path))
                _path = Path.Combine(pServerPath, "App_Data", "Manuals", _name);
            return Task.FromResult(new DownloadFileDTO { FileName = _name, ContentType = "application/pdf", FilePath = _path });
        }

        public async Task<string> GetAdminUrlRedirectMeasureMyPlataformAsync(Guid pUserId, int pMyPlatformSubmoduleId)
        {
            var _user = await userRepository.GetByIdAsync(pUserId);
            // An unknown user id yields null instead of a sign-in address.
            return _user == null ? null : await GetUrlAsync(_user, pMyPlatformSubmoduleId);
        }

        public async Task<string> GetUrlRedirectMeasureMyPlataformAsync(UserDTO pUser, int pClient)
        {
            // The user is reloaded by UserName, so the stored SAM360 ids, not the caller's copy,
            // decide what gets created.
            return await GetUrlAsync(await userRepository.GetByUserNameAsync(pUser.UserName), pClient);
        }

        /// <summary>
        /// SAMLive's sign-in address, else SAM360's, creating the user's SAM360 organisation and user the first time
        /// </summary>
        private async Task<string> GetUrlAsync(UserDTO pUser, int pClient)
        {
            if ((MyPlatformClients)pClient == MyPlatformClients.SamLive)
                return await sam360Provider.GetSAMLiveSignInUrlAsync(pUser.CompanyName, pUser.Email);

            // Existing ids are reused. A new organisation is named after the company, or after the
            // email when CompanyName is null, and the new user is created inside that
            // organisation.
            int _organisationId = pUser.SAM360OrganisationId ?? await sam360Provider.CreateOrganisationAsync(pUser.CompanyName ?? pUser.Email);
            int _userId = pUser.SAM360UserId ?? await sam360Provider.CreateUserAsync(_organisationId, pUser.Email);
            // The repository is written only when at least one id was just created.
            if (pUser.SAM360UserId != _userId || pUser.SAM360OrganisationId != _organisationId)
                await userRepository.SetSAM360IdsAsync(pUser.Id, _organisationId, _userId);

            return await sam360Provider.GetSignInUrlAsync(_userId);
        }
    }
}

/*
 * Handles user actions: activating or deactivating SAM360 organisations and users, returning agent
 * and manual files, and building redirect URLs for the measurement platform.
 */
using System;
using System.Threading.Tasks;
using SOMSightModels.SAMLive;
using SOMSightModels.Users;

namespace ISOMSightServices
{
    public interface IChooseAnActionService
    {
        /// <summary>
        /// Activation and deactivation of organisations are keyed by the same integer id.
        /// </summary>
        Task ActivateSAM360Organisation(int pSAM360OrganisationId);

        Task DeactivateSAM360Organisation(int pSAM360OrganisationId);

        Task DeactivateSAM360User(int pSAM360UserId);

        /// <summary>
        /// The agent file is chosen by user and agent id, under the given path.
        /// </summary>
        Task<DownloadFileDTO> GetAgentFileInformationAsync(Guid pUserId, int pAgentId, string pPath);

        /// <summary>
        /// The manual is chosen per tenant and language.
        /// </summary>
        Task<DownloadFileDTO> GetManualFileInformationAsync(Guid pTenantId, int pManualId, string pServerPath, string pLanguageId);

        /// <summary>
        /// The admin variant takes a user id and submodule id, and the other variant takes a user
        /// DTO and an integer client.
        /// </summary>
        Task<string> GetAdminUrlRedirectMeasureMyPlataformAsync(Guid pUserId, int pMyPlatformSubmoduleId);

        Task<string> GetUrlRedirectMeasureMyPlataformAsync(UserDTO pUser, int pClient);
    }
}

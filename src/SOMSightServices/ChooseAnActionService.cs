using System;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels.SAMLive;
using SOMSightModels.Users;

namespace SOMSightServices
{
    public class ChooseAnActionService : IChooseAnActionService
    {
        public Task ActivateSAM360Organisation(int pSAM360OrganisationId)
        {
            throw new NotImplementedException();
        }

        public Task DeactivateSAM360Organisation(int pSAM360OrganisationId)
        {
            throw new NotImplementedException();
        }

        public Task DeactivateSAM360User(int pSAM360UserId)
        {
            throw new NotImplementedException();
        }

        public Task<DownloadFileDTO> GetAgentFileInformationAsync(Guid pUserId, int pAgentId, string pPath)
        {
            throw new NotImplementedException();
        }

        public Task<DownloadFileDTO> GetManualFileInformationAsync(Guid pTenantId, int pManualId, string pServerPath, string pLanguageId)
        {
            throw new NotImplementedException();
        }

        public Task<string> GetAdminUrlRedirectMeasureMyPlataformAsync(Guid pUserId, int pMyPlatformSubmoduleId)
        {
            throw new NotImplementedException();
        }

        public Task<string> GetUrlRedirectMeasureMyPlataformAsync(UserDTO pUser, int pClient)
        {
            throw new NotImplementedException();
        }
    }
}

using System;
using System.Threading.Tasks;
using ISOMSightServices.PowerBIEmbedded;
using SOMSightModels.PowerBIEmbedded;
using SOMSightModels.Shared;

namespace SOMSightServices.PowerBIEmbedded
{
    /// <summary>
    /// EmbedService
    /// </summary>
    public class EmbedService : IEmbedService
    {
        public Task<PowerBIResultDTO> EmbedReport(string pUserName, string pRoles)
        {
            throw new NotImplementedException();
        }

        public Task<PowerBIResultDTO> EmbedReport(string pUserName, string pRoles, PowerBIReport pReport, Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public Task<PowerBIResultDTO> EmbedReport(string pUserName, string pRoles, PowerBIReport pReport, Guid pUserId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }
    }
}

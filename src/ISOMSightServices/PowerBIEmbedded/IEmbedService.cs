/*
 * Declares three overloads that return a PowerBIResultDTO from a user name and a roles string. The
 * longer ones add a report and a user Guid, and then also a tenant Guid.
 */
using System;
using System.Threading.Tasks;
using SOMSightModels.PowerBIEmbedded;
using SOMSightModels.Shared;

namespace ISOMSightServices.PowerBIEmbedded
{
    public interface IEmbedService
    {
        Task<PowerBIResultDTO> EmbedReport(string pUserName, string pRoles);

        Task<PowerBIResultDTO> EmbedReport(string pUserName, string pRoles, PowerBIReport pReport, Guid pUserId);

        Task<PowerBIResultDTO> EmbedReport(string pUserName, string pRoles, PowerBIReport pReport, Guid pUserId, Guid pTenantId);
    }
}

using System;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using ISOMSightServices.PowerBIEmbedded;
using Microsoft.PowerBI.Api.V2;
using Microsoft.PowerBI.Api.V2.Models;
using SOMSightModels.PowerBIEmbedded;
using SOMSightModels.Shared;

namespace SOMSightServices.PowerBIEmbedded
{
    /// <summary>
    /// EmbedService: asks the reports service (appSetting "PowerBI:ApiUrl", workspace "PowerBI:WorkspaceId") for a report
    /// ("PowerBI:Report:" + the report's name, "SOMSight" for the generic one) and a view token for the identity: the user name
    /// asked for, else the tenant of a tenant's report, else the user, with the roles asked for
    /// </summary>
    public class EmbedService : IEmbedService
    {
        public Task<PowerBIResultDTO> EmbedReport(string pUserName, string pRoles)
        {
            return Embed("SOMSight", pUserName, pRoles);
        }

        public Task<PowerBIResultDTO> EmbedReport(string pUserName, string pRoles, PowerBIReport pReport, Guid pUserId)
        {
            return Embed(pReport.ToString(), string.IsNullOrEmpty(pUserName) ? pUserId.ToString() : pUserName, pRoles);
        }

        public Task<PowerBIResultDTO> EmbedReport(string pUserName, string pRoles, PowerBIReport pReport, Guid pUserId, Guid pTenantId)
        {
            return Embed(pReport.ToString(), string.IsNullOrEmpty(pUserName) ? pTenantId.ToString() : pUserName, pRoles);
        }

        /// <summary>
        /// No report when the report has no id in the settings
        /// </summary>
        private static async Task<PowerBIResultDTO> Embed(string pReportName, string pUserName, string pRoles)
        {
            string _reportId = ConfigurationManager.AppSettings["PowerBI:Report:" + pReportName], _groupId = ConfigurationManager.AppSettings["PowerBI:WorkspaceId"];
            if (string.IsNullOrEmpty(_reportId))
                return new PowerBIResultDTO { HasReport = false };

            using (var _client = new PowerBIClient(new Uri(ConfigurationManager.AppSettings["PowerBI:ApiUrl"], UriKind.RelativeOrAbsolute)))
            {
                Report _report = await _client.Reports.GetReportInGroupAsync(_groupId, _reportId);
                var _identity = string.IsNullOrEmpty(pUserName) ? null : new[] { new EffectiveIdentity(pUserName, roles: (pRoles ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList()) };
                EmbedToken _token = await _client.Reports.GenerateTokenInGroupAsync(_groupId, _report.Id, new GenerateTokenRequest("view", _identity));
                return new PowerBIResultDTO { HasReport = true, Configuration = new EmbedConfig { Id = _report.Id, EmbedUrl = _report.EmbedUrl, EmbedToken = _token.Token } };
            }
        }
    }
}

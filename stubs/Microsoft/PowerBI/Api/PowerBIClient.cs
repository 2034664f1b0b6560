// Stand-in for Microsoft.PowerBI.Api (the Power BI REST client): no report service is reached; each answer is built from the request.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Microsoft.PowerBI.Api.V2
{
    /// <summary>The client of the report service at BaseUri; embed URLs are BaseUri/reportEmbed.html?reportId=..&amp;groupId=..</summary>
    public class PowerBIClient : IDisposable
    {
        public PowerBIClient(Uri baseUri)
        {
            BaseUri = baseUri;
            Reports = new Reports(this);
        }

        public Uri BaseUri { get; }
        public Reports Reports { get; }
        public void Dispose() { }
    }

    public class Reports
    {
        readonly PowerBIClient client;
        internal Reports(PowerBIClient pClient) { client = pClient; }

        /// <summary>The report of that id in that workspace</summary>
        public Task<Models.Report> GetReportInGroupAsync(string groupId, string reportId) => Task.FromResult(new Models.Report
        {
            Id = reportId,
            EmbedUrl = client.BaseUri.OriginalString.TrimEnd('/') + "/reportEmbed.html?reportId=" + Uri.EscapeDataString(reportId) + "&groupId=" + Uri.EscapeDataString(groupId)
        });

        /// <summary>An embed token of the report for the identities asked for: their user names and roles, valid one hour</summary>
        public Task<Models.EmbedToken> GenerateTokenInGroupAsync(string groupId, string reportId, Models.GenerateTokenRequest request)
        {
            var expiration = DateTime.UtcNow.AddHours(1);
            string token = Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { groupId, reportId, request.AccessLevel, request.Identities, expiration })));
            return Task.FromResult(new Models.EmbedToken { Token = token, Expiration = expiration });
        }
    }
}

namespace Microsoft.PowerBI.Api.V2.Models
{
    public class Report { public string Id { get; set; } public string EmbedUrl { get; set; } }
    public class EmbedToken { public string Token { get; set; } public DateTime? Expiration { get; set; } }
    public class EffectiveIdentity
    {
        public EffectiveIdentity(string username, IList<string> roles = null) { Username = username; Roles = roles; }
        public string Username { get; set; }
        public IList<string> Roles { get; set; }
    }
    public class GenerateTokenRequest
    {
        public GenerateTokenRequest(string accessLevel = null, IList<EffectiveIdentity> identities = null) { AccessLevel = accessLevel; Identities = identities; }
        public string AccessLevel { get; set; }
        public IList<EffectiveIdentity> Identities { get; set; }
    }
}

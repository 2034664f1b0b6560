/*
 * Wraps the SAM360 and SAMLive HTTP API. Every call is a JSON POST through PostAsync to a path
 * under the SAM360Url app setting, and the public methods pick the id or url out of the JSON
 * reply. Creating an organisation, and then a user in it, returns integer ids that the activate,
 * deactivate and sign-in calls take.
 */
using System.Configuration;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using ISOMSightRepositories.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SOMSightRepositories.Utils
{
    /// <summary>
    /// SAM360Provider: calls the SAM360 / SAMLive API at the appSetting SAM360Url
    /// </summary>
    public class SAM360Provider : ISAM360Provider
    {
        /// <summary>
        /// One client is shared by all instances and all calls.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();

        private static async Task<JObject> PostAsync(string pPath, object pBody = null)
        {
            // The setting is read on every call, and its trailing slash is dropped because every
            // path starts with one. A null body is sent as an empty JSON object.
            var _response = await client.PostAsync(ConfigurationManager.AppSettings["SAM360Url"].TrimEnd('/') + pPath, new StringContent(JsonConvert.SerializeObject(pBody ?? new { }), Encoding.UTF8, "application/json")).ConfigureAwait(false);
            // A non-success status throws HttpRequestException before the reply is parsed.
            _response.EnsureSuccessStatusCode();
            // The reply must be a JSON object, or parsing throws.
            return JObject.Parse(await _response.Content.ReadAsStringAsync().ConfigureAwait(false));
        }

        public async Task<int> CreateOrganisationAsync(string pName)
        {
            // The id property of the reply, cast to int.
            return (int)(await PostAsync("/api/organisations", new { name = pName }))["id"];
        }

        public Task SetOrganisationActiveAsync(int pOrganisationId, bool pActive)
        {
            // The path ends in activate or deactivate, depending on pActive.
            return PostAsync("/api/organisations/" + pOrganisationId + (pActive ? "/activate" : "/deactivate"));
        }

        public async Task<int> CreateUserAsync(int pOrganisationId, string pEmail)
        {
            return (int)(await PostAsync("/api/users", new { organisationId = pOrganisationId, email = pEmail }))["id"];
        }

        public Task DeactivateUserAsync(int pUserId)
        {
            return PostAsync("/api/users/" + pUserId + "/deactivate");
        }

        public async Task<string> GetSignInUrlAsync(int pUserId)
        {
            return (string)(await PostAsync("/api/users/" + pUserId + "/signin"))["url"];
        }

        public async Task<string> GetSAMLiveSignInUrlAsync(string pCompanyName, string pEmail)
        {
            return (string)(await PostAsync("/api/samlive/signin", new { company = pCompanyName, email = pEmail }))["url"];
        }
    }
}

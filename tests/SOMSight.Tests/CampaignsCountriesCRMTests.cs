/*
 * Checks campaigns, countries, CRM synchronisation, support tickets, the report page and the terms
 * document against the running site, as the administrator with a tenant chosen, as the seeded
 * company, or anonymously. Data the screens do not create, such as users, campaigns and queue
 * rows, is written straight into PostgreSQL or through the site's queue service, and then the
 * site's synchronisation actions are called over HTTP. Results are read back from the database
 * with Scalar and from the CRM data file through a CrmServiceClient opened on the same file. A CRM
 * assertion therefore holds only after the matching Syncronize action has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Dapper;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Tooling.Connector;
using Newtonsoft.Json.Linq;
using Npgsql;
using SOMSightModels;
using SOMSightModels.CRM;
using SOMSightModels.Shared;
using SOMSightRepositories;
using SOMSightServices.CRM;
using Xunit;

namespace SOMSight.Tests
{
    /// <summary>
    /// Campaigns, countries, the CRM synchronisation, support tickets, reports and the tenant's documents, over HTTP against the
    /// running site; the CRM queue rules on the site's database and the CRM stand-in's file
    /// </summary>
    public class CampaignsCountriesCRMTests
    {
        /// <summary>
        /// The database name comes from SOMSIGHT_DB when it is set, otherwise somsight, as in
        /// AssessmentsTests.
        /// </summary>
        private static readonly string connectionString = "Host=127.0.0.1;Port=5432;Username=somsight;Password=somsight;Database=" + (Environment.GetEnvironmentVariable("SOMSIGHT_DB") ?? "somsight");

        private static T Scalar<T>(string pSql, object pParameters = null)
        {
            // Opens a fresh connection for each call and disposes it after the single scalar, so
            // helper calls never share a transaction.
            using (var _connection = new NpgsqlConnection(connectionString))
                return _connection.ExecuteScalar<T>(pSql, pParameters);
        }

        /// <summary>
        /// The CRM stand-in over the file the site uses
        /// </summary>
        private static CrmServiceClient Crm()
        {
            // Walks up from the test binary folder to the first folder that holds run.sh and
            // points the client at src/SOMSight/App_Data/crm.json below it, the file the site's
            // synchronisation writes.
            var _dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(_dir.FullName, "run.sh")))
                _dir = _dir.Parent;
            return new CrmServiceClient("Path=" + Path.Combine(_dir.FullName, "src", "SOMSight", "App_Data", "crm.json"));
        }

        private static async Task<SiteClient> AdminAsync()
        {
            // Signs in and selects the tenant before any admin request, as in
            // AssessmentCatalogueTests.
            var _site = new SiteClient();
            await _site.SignInAsync("admin@somsight.local", "Admin123!");
            await _site.PostAsync("/AdminChooseATenant/SetSelectedTenantId", new Dictionary<string, string> { { "optTenant", "00000000-0000-0000-0000-000000000001" } });
            return _site;
        }

        /// <summary>
        /// A company user of www (campaign pCampaignId, country 1, state 1); answers its id, which is also its UserName
        /// </summary>
        private static Guid User(int? pCampaignId)
        {
            var _id = Guid.NewGuid();
            // Copies tenant and role from the seeded company account. The email is built from the
            // id in N format, so every call makes a distinct user. Country 1 and state 1 are the
            // records that the CRM checks later compare with the lead.
            Scalar<int>(@"insert into NS_TblUser (Id, UserName, Email, TenantId, RoleId, CompanyName, ContactName, City, CountryId, StateId, CampaignId, Telephone)
select @_id, @_id::text, @_email, TenantId, RoleId, 'CRM company', 'Ana', 'Madrid', 1, 1, @pCampaignId, '5551234567' from NS_TblUser where Email = 'company@somsight.local'",
                new { _id, _email = _id.ToString("N") + "@tests.local", pCampaignId });
            return _id;
        }

        private static async Task EnqueueAsync(Guid pUserId, int pType, string pValue = null, string pValue2 = null)
        {
            // Passing true makes the DbContext own the connection, so disposing the context closes
            // it. The row is written through CRMSynchronizeService rather than raw SQL.
            using (var _context = new System.Data.Entity.DbContext(new NpgsqlConnection(connectionString), true))
                await new CRMSynchronizeService(new CRMQueueRepository(_context)).InsertCRMQueueAsync(new CRMQueueDTO { UserId = pUserId, TypeActivity = pType, EnqueueDate = DateTime.Now, Value = pValue, Value2 = pValue2 });
        }

        /// <summary>
        /// bool_and is true only when every queued row of that user and type has State set; a
        /// single unsent row makes it false.
        /// </summary>
        private static bool Sent(Guid pUserId, int pType) => Scalar<bool>("select bool_and(State) from NS_TblCRMQueue where UserId = @pUserId and TypeActivity = @pType", new { pUserId, pType });

        [Fact]
        public async Task AdministratorAddsACampaignOfTheChosenTenantAndEditsIt()
        {
            var _site = await AdminAsync();
            string _name = "Campaign " + Guid.NewGuid().ToString("N").Substring(0, 8);

            // A three-letter name is refused by the six-character minimum.
            Assert.Contains("must be at least 6 characters", await _site.SubmitAsync("/AdminCampaign/Add", "/AdminCampaign/Add", new Dictionary<string, string> { { "Name", "abc" } }));
            Assert.Contains("The Campaign was created successfully", await _site.SubmitAsync("/AdminCampaign/Add", "/AdminCampaign/Add", new Dictionary<string, string> { { "Name", _name }, { "IsDefaultCampaign", "false" } }));
            var _grid = await _site.PostAsync("/AdminCampaign/GridListCallBack", new Dictionary<string, string> { { "Name", _name } });
            // The filtered grid shows the account that created the campaign.
            Assert.Contains("admin@somsight.local", _grid);
            string _id = Regex.Match(_grid, "Edit\\?pId=(\\d+)").Groups[1].Value;
            // Creating the campaign also stores a CRM campaign id on its row.
            Assert.NotNull(Scalar<Guid?>("select CRMCampaignId from NS_TblCampaign where Id = @id", new { id = int.Parse(_id) }));

            Assert.Contains("value=\"" + _name + "\"", await _site.GetAsync("/AdminCampaign/Edit?pId=" + _id));
            var _edit = new Dictionary<string, string> { { "Id", _id }, { "TenantId", "00000000-0000-0000-0000-000000000001" }, { "Name", _name + " v2" }, { "Status", "false" } };
            // The same edit, posted without first loading the edit page, must not update.
            // SubmitAsync, which loads the page before posting, must update.
            Assert.DoesNotContain("updated successfully", await _site.PostAsync("/AdminCampaign/Edit", _edit));
            Assert.Contains("updated successfully", await _site.SubmitAsync("/AdminCampaign/Edit?pId=" + _id, "/AdminCampaign/Edit", _edit));
            Assert.Contains(_name + " v2", await _site.PostAsync("/AdminCampaign/GridListCallBack", new Dictionary<string, string> { { "Name", _name } }));
        }

        [Fact]
        public async Task AdministratorSetsACountrysRegionAndListsItsStates()
        {
            var _site = await AdminAsync();

            // The test expects country 5 to be Colombia, region 3 to show as Latin America in the
            // grid, and the states of country 5 to include Antioquia.
            Assert.Contains("The country was updated successfully", await _site.SubmitAsync("/AdminCountries/Edit?pId=5", "/AdminCountries/Edit", new Dictionary<string, string> { { "Id", "5" }, { "RegionId", "3" } }));
            Assert.Contains("Latin America", await _site.PostAsync("/AdminCountries/GridListCallBack", new Dictionary<string, string> { { "CountryName", "Colombia" } }));
            Assert.Contains("\"Name\":\"Antioquia\"", await _site.GetAsync("/AdminCountries/GetStatesById?pCountryId=5"));
        }

        [Fact]
        public async Task CountriesAndAQueuedAssessmentActivityReachTheCRM()
        {
            var _site = await AdminAsync();
            Guid _user = User(null);

            // Countries and users are synchronised first so that the lead exists; only then is the
            // finalized assessment queued and the queue processed.
            await _site.GetAsync("/CRM/SyncronizeCountries");
            await _site.GetAsync("/CRM/SyncronizeUsers");
            await EnqueueAsync(_user, (int)CRMQueueTypeActivity.AssessmentFinalized);
            await _site.PostAsync("/CRM/SyncronizeCRMQueue", new Dictionary<string, string>());

            using (var _crm = Crm())
            {
                // The CRMId stored on the country row is the key of its CRM record.
                Guid _spain = Scalar<Guid>("select CRMId from NS_TblCountry where Id = 1");
                Assert.Equal("Spain", _crm.Retrieve("new_country", _spain, null).GetAttributeValue<string>("new_name"));
                // The lead's id is the user's id, so the lead is fetched with _user directly.
                Assert.Equal((int)CRMAssessmentStatusCode.CompleteAssessment, _crm.Retrieve("lead", _user, null).GetAttributeValue<OptionSetValue>("new_assessmentstatus").Value);
                Assert.Equal("5551234567", _crm.Retrieve("lead", _user, null).GetAttributeValue<string>("telephone1"));
            }
            Assert.True(Sent(_user, (int)CRMQueueTypeActivity.AssessmentFinalized));
        }

        [Fact]
        public async Task TheQueueSendsEachActivityTypeToTheUsersLeadAndKeepsWhatFails()
        {
            var _site = await AdminAsync();
            await _site.GetAsync("/CRM/SyncronizeCountries");
            await _site.GetAsync("/CRM/SyncronizeStates");
            // A campaign inserted by SQL is given to the campaign sync, which runs before the user
            // sync; the lead's campaignid is later compared with the CRMCampaignId this leaves on
            // the row.
            int _campaign = Scalar<int>("insert into NS_TblCampaign (TenantId, Name) values ('00000000-0000-0000-0000-000000000001', 'Queue campaign') returning Id");
            await _site.GetAsync("/CRM/SyncronizeCampaings");
            // _noLead is a random id with no user row, so the user sync makes no lead for it.
            Guid _user = User(_campaign), _noCampaign = User(null), _noLead = Guid.NewGuid();
            await _site.GetAsync("/CRM/SyncronizeUsers");
            // City and telephone change after the user sync, so the lead values asserted below can
            // only come from processing the queue.
            Scalar<int>("update NS_TblUser set City = 'Barcelona', Telephone = '5550000000' where Id = @_user", new { _user });

            // Queue types from three different enums share the TypeActivity column as ints. The
            // Opportunity item carries the text later found as the task description.
            await EnqueueAsync(_user, (int)ActivityProcess.Deactivated_User);
            await EnqueueAsync(_user, (int)CRMSynchronizeType.UpdateStatusLeadNewlyCreatedUser);
            await EnqueueAsync(_user, (int)CRMQueueTypeActivity.BeaconOfPerformanceFinalized);
            await EnqueueAsync(_user, (int)CRMQueueTypeActivity.Opportunity, "Activity", "Finished the assessment");
            await EnqueueAsync(_noCampaign, (int)CRMSynchronizeType.UpdateUser);
            await EnqueueAsync(_noLead, (int)CRMSynchronizeType.UpdateAssessmentStatusBulkAutoFill);
            await _site.PostAsync("/CRM/SyncronizeCRMQueue", new Dictionary<string, string>());

            using (var _crm = Crm())
            {
                Entity _lead = _crm.Retrieve("lead", _user, null);
                Assert.Equal("Barcelona", _lead.GetAttributeValue<string>("address1_city"));
                Assert.Equal("5550000000", _lead.GetAttributeValue<string>("telephone1"));
                Assert.Equal(Scalar<Guid>("select CRMCampaignId from NS_TblCampaign where Id = @_campaign", new { _campaign }), _lead.GetAttributeValue<EntityReference>("campaignid").Id);
                Assert.Equal(Scalar<Guid>("select CRMId from NS_TblStates where Id = 1"), _lead.GetAttributeValue<EntityReference>("new_stateid").Id);
                Assert.Equal((int)CRMSOMSightStatusCode.NewlyCreatedUserEmailPending, _lead.GetAttributeValue<OptionSetValue>("statuscode").Value);
                Assert.Equal((int)CRMAssessmentStatusCode.BulkAutoFill, _lead.GetAttributeValue<OptionSetValue>("new_assessmentstatus").Value);
                // Single requires exactly one task regarding the user's lead, namely the one made
                // from the Opportunity item.
                var _task = _crm.RetrieveMultiple(new Microsoft.Xrm.Sdk.Query.QueryExpression("task") { ColumnSet = new Microsoft.Xrm.Sdk.Query.ColumnSet(true), Criteria = { Conditions = { new Microsoft.Xrm.Sdk.Query.ConditionExpression("regardingobjectid", Microsoft.Xrm.Sdk.Query.ConditionOperator.Equal, _user) } } }).Entities.Single();
                Assert.Equal("Finished the assessment", _task.GetAttributeValue<string>("description"));
            }
            // Every item of the user and of the user without a campaign is marked sent, while the
            // item for the id with no lead stays unsent.
            Assert.True(Sent(_user, (int)ActivityProcess.Deactivated_User) && Sent(_user, (int)CRMSynchronizeType.UpdateStatusLeadNewlyCreatedUser)
                && Sent(_user, (int)CRMQueueTypeActivity.BeaconOfPerformanceFinalized) && Sent(_user, (int)CRMQueueTypeActivity.Opportunity));
            Assert.True(Sent(_noCampaign, (int)CRMSynchronizeType.UpdateUser));
            Assert.False(Sent(_noLead, (int)CRMSynchronizeType.UpdateAssessmentStatusBulkAutoFill));
        }

        [Fact]
        public async Task CompanyOpensASupportTicketAndSeesItInItsList()
        {
            var _site = new SiteClient();
            await _site.SignInAsync("company@somsight.local", "Company123!");
            string _message = "Ticket " + Guid.NewGuid().ToString("N");

            // The save answers JSON with an error flag, and the new ticket then shows in the
            // company's own list.
            Assert.Contains("\"error\":false", await _site.PostAsync("/Support/SaveSupportTicket", new Dictionary<string, string> { { "MessageText", _message } }));
            Assert.Contains(_message, await _site.PostAsync("/Support/GridListMySupportsCallback", new Dictionary<string, string>()));
        }

        [Fact]
        public async Task ATicketWithoutTextIsRefused()
        {
            var _site = new SiteClient();
            await _site.SignInAsync("company@somsight.local", "Company123!");
            // All tickets are counted before and after: an empty or missing MessageText must
            // answer error true and add no row.
            int _before = Scalar<int>("select count(*) from NS_TblSupportTickets");

            Assert.Contains("\"error\":true", await _site.PostAsync("/Support/SaveSupportTicket", new Dictionary<string, string> { { "MessageText", "" } }));
            Assert.Contains("\"error\":true", await _site.PostAsync("/Support/SaveSupportTicket", new Dictionary<string, string>()));
            Assert.Equal(_before, Scalar<int>("select count(*) from NS_TblSupportTickets"));
        }

        [Fact]
        public async Task AReportPageEmbedsTheReportWithATokenForTheUser()
        {
            var _site = new SiteClient();
            await _site.SignInAsync("company@somsight.local", "Company123!");

            // The query asks for username admin and role Reader. The base64 JSON token in
            // data-token must instead name a fixed user id and carry no roles, so these query
            // values do not reach the token.
            var _page = await _site.GetAsync("/PowerBI/PersonalReport?username=admin&roles=Reader");
            Assert.Contains("src=\"/Content/PowerBI/reportEmbed.html?reportId=00000000-0000-0000-0004-000000000011", _page);
            var _token = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Match(_page, "data-token=\"([^\"]+)\"").Groups[1].Value)));
            Assert.Equal("00000000-0000-0000-0002-000000000002", (string)_token["Identities"][0]["Username"]);
            Assert.Empty(_token["Identities"][0]["Roles"]);
        }

        [Fact]
        public async Task AVisitorDownloadsTheTenantsTermsAndConditions()
        {
            // An anonymous request gets the document read as a string, so the checks rest on the
            // %PDF header and a phrase found in its bytes.
            var _page = await new SiteClient().GetAsync("/Home/TermsAndConditions");

            Assert.StartsWith("%PDF", _page);
            Assert.Contains("Terms and conditions", _page);

            // A tenant inserted with only an id, a name and a subdomain, and reached through that
            // subdomain, still gets a PDF.
            string _subdomain = "t" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Scalar<object>("insert into NS_TblTenant (Id, Name, TenantSubdomain) values (gen_random_uuid(), @_subdomain, @_subdomain)", new { _subdomain });
            Assert.StartsWith("%PDF", await new SiteClient(_subdomain).GetAsync("/Home/TermsAndConditions"));
        }
    }
}

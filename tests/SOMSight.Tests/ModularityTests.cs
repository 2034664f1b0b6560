/*
 * Drives the running site over HTTP to check module visibility, the choice of sub-module, module
 * and offered-module administration, the agent download and trial requests. Each test first builds
 * its own tenant straight in PostgreSQL with NewTenantAsync and its users with
 * NewCompanyUserAsync. It then signs in through SiteClient, either as the www administrator
 * switched onto that tenant by AdminAsync or as a company user. Checks read the returned HTML or
 * JSON as text, the client's Path, rows queried with Dapper and mail files found in the site's
 * pickup directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Dapper;
using Npgsql;
using SOMSightModels.Shared;
using Xunit;

namespace SOMSight.Tests
{
    /// <summary>
    /// Modules and the platform over HTTP, each test on a tenant of its own (a plan offering the seeded modules, each
    /// allowed to that plan, SAM360 the default sub-module): the administrator's module pages, a company's menu, MyBoard, MyPlatform
    /// </summary>
    public class ModularityTests
    {
        [Fact]
        public async Task AModuleDeniedToAUserLeavesTheirMenuAndItsPageRefusesThem()
        {
            var _tenant = await NewTenantAsync();
            string _user = await NewCompanyUserAsync(_tenant);
            // Baseline before any edit: module 4 is allowed to the plan by NewTenantAsync, and the
            // menu links to sub-module 2, the tenant's default, so the link's later absence comes
            // from the edit.
            Assert.Contains("/MyPlatform/Index/2", await MenuAsync(_tenant, _user));

            var _admin = await AdminAsync(_tenant);
            // The edit keeps the plan allowed but names the user as not allowed; a JSON Status of
            // 1 is what the test takes as success.
            Assert.Contains("\"Status\":1", await _admin.PostAsync("/Modularity/EditModule", Form("ModuleID", "4", "AllowedPlanData[0].Value", _tenant.Plan, "NonAllowedUserData[0].Value", _user)));
            // Copying module 4 onto itself must also report success.
            Assert.Contains("\"Status\":1", await _admin.PostAsync("/Modularity/UseModuleAsTemplate", Form("pSourceModuleId", "4", "pTargetModuleId", "4")));
            // The edit page must render the user's select with two other options before
            // NonAllowed, and NonAllowed selected.
            Assert.Matches("data-value=\"" + _user + "\">(\\s*<option value=\"\\w*\">[^<]*</option>){2}\\s*<option value=\"NonAllowed\" selected", await _admin.GetAsync("/Modularity/EditModule?pModuleID=4"));

            var _company = await SignInAsync(_tenant, _user);
            // The user-level denial outweighs the plan-level allowance: the link is gone from
            // MyBoard, and opening the page directly must leave the client on /MyBoard.
            Assert.DoesNotContain("/MyPlatform/Index/2", await _company.GetAsync("/MyBoard"));
            await _company.GetAsync("/MyPlatform/Index/2");
            Assert.Equal("/MyBoard", _company.Path);
        }

        [Fact]
        public async Task TheFirstZoneThatNamesTheUserDecidesAModule()
        {
            var _tenant = await NewTenantAsync();
            // Three users of the tenant: campaign 5 only, country 9 only, and both.
            string _inCampaign = await NewCompanyUserAsync(_tenant, 5), _inCountry = await NewCompanyUserAsync(_tenant, null, 9), _inBoth = await NewCompanyUserAsync(_tenant, 5, 9);
            var _admin = await AdminAsync(_tenant);
            // Module 1 is refused to the plan but allowed to _inCampaign by name; module 2 is
            // allowed to the plan, refused to campaign 5 and allowed to country 9.
            await _admin.PostAsync("/Modularity/EditModule", Form("ModuleID", "1", "NonAllowedPlanData[0].Value", _tenant.Plan, "AllowedUserData[0].Value", _inCampaign));
            await _admin.PostAsync("/Modularity/EditModule", Form("ModuleID", "2", "AllowedPlanData[0].Value", _tenant.Plan, "NonAllowedCampaignData[0].Value", "5", "AllowedCountryData[0].Value", "9"));

            // _inCampaign gets module 1 through the user rule despite the plan refusal, and loses
            // module 2 through the campaign refusal despite the plan allowance.
            Assert.Equal(new[] { true, false }, await HasAssessmentsAsync(_tenant, _inCampaign));
            // _inCountry is named by no user rule, so the plan refusal hides module 1, while the
            // country allowance shows module 2.
            Assert.Equal(new[] { false, true }, await HasAssessmentsAsync(_tenant, _inCountry));
            // _inBoth loses module 2 as well, so the campaign refusal must be consulted before the
            // country allowance.
            Assert.Equal(new[] { false, false }, await HasAssessmentsAsync(_tenant, _inBoth));
        }

        [Fact]
        public async Task AMeasureModuleOpensTheSubModuleOfTheFirstMatchingRuleElseTheDefault()
        {
            var _tenant = await NewTenantAsync();
            string _user = await NewCompanyUserAsync(_tenant), _other = await NewCompanyUserAsync(_tenant);
            var _admin = await AdminAsync(_tenant);
            // Default sub-module 2, a plan rule pointing to sub-module 1 and a user rule for _user
            // pointing to 2; _user matches both rules, _other only the plan rule.
            Assert.Contains("\"Status\":1", await _admin.PostAsync("/Modularity/EditSubModule", Form("ModuleID", "4", "DefaultSubModuleId", "2", "SubModulePlanData[0].Value", _tenant.Plan, "SubModulePlanData[0].SubModuleId", "1", "SubModuleUserData[0].Value", _user, "SubModuleUserData[0].SubModuleId", "2")));
            // _user gets 2 from the user rule although the plan rule also matches; _other gets 1
            // from the plan rule.
            Assert.Contains("/MyPlatform/Index/2", await MenuAsync(_tenant, _user));
            Assert.Contains("/MyPlatform/Index/1", await MenuAsync(_tenant, _other));

            // This post carries default 1 and no rule rows; the test expects _user to get 1
            // afterwards, so the save must replace the rule lists rather than add to them.
            await _admin.PostAsync("/Modularity/EditSubModule", Form("ModuleID", "4", "DefaultSubModuleId", "1"));
            Assert.Contains("/MyPlatform/Index/1", await MenuAsync(_tenant, _user));
        }

        [Fact]
        public async Task AdministratorSortsTheModules()
        {
            var _admin = await AdminAsync(await NewTenantAsync());
            // Only module 3 is sent, at order 0; afterwards the module page must list "Eye of
            // team" before "Beacon of performance".
            Assert.Contains("\"Status\":1", await _admin.PostAsync("/Modularity/SortModule", Form("ModuleOrderList[0].ModuleId", "3", "ModuleOrderList[0].Order", "0")));
            var _page = await _admin.GetAsync("/Modularity");
            Assert.True(_page.IndexOf("Eye of team") < _page.IndexOf("Beacon of performance"));
        }

        [Fact]
        public async Task AdministratorOffersSortsAndDeletesAModuleAndSetsWhatThePlanShows()
        {
            var _tenant = await NewTenantAsync();
            var _admin = await AdminAsync(_tenant);
            // A GUID in the name keeps it unique, so the id regex and the final DoesNotContain can
            // only hit this module's row.
            string _name = "Offered " + Guid.NewGuid().ToString("N");
            Assert.Contains("ModuleName", await _admin.GetAsync("/AdminPlansModularity/AddOfferedModule"));
            Assert.Contains("The offered module was created successfully", await _admin.PostAsync("/AdminPlansModularity/AddOfferedModule", Form("ModuleName", _name)));
            string _user = await NewCompanyUserAsync(_tenant);
            Assert.Contains("/MyPlatform/Index/2", await MenuAsync(_tenant, _user));

            // Scrapes the new module's id: a List[n].Id input whose value is captured, followed on
            // the next line by an input holding the module's name.
            string _id = Regex.Match(await _admin.GetAsync("/AdminPlansModularity"), "List\\[\\d+\\].Id\" value=\"(\\d+)\"[^\\n]*\\n\\s*<input name=\"[^\"]+\" value=\"" + _name + "\"").Groups[1].Value;
            // Order -1 must put the module first, so the next listing shows its id as List[0].
            Assert.Contains("\"Value\":1", await _admin.PostAsync("/AdminPlansModularity/SortOfferedModule", Form("ModuleOrderList[0].SOMSightOfferedModuleId", _id, "ModuleOrderList[0].Order", "-1")));
            Assert.Contains("List[0].Id\" value=\"" + _id + "\"", await _admin.GetAsync("/AdminPlansModularity"));
            // The confirmation page only links to the delete action; the GET on that link performs
            // the delete, and the page it returns must no longer name the module.
            Assert.Contains("DeleteOfferedModule?pOfferedModuleId=" + _id, await _admin.GetAsync("/AdminPlansModularity/DeleteOfferModuleConfirm?Id=" + _id));
            Assert.DoesNotContain(_name, await _admin.GetAsync("/AdminPlansModularity/DeleteOfferedModule?pOfferedModuleId=" + _id));

            // The plan is both starred and highest, and is the only plan in the list.
            var _form = Form("StarredPlan", _tenant.Plan, "HighestPlan", _tenant.Plan, "SOMSightPlanList[0].Id", _tenant.Plan);
            // Offered modules 1 to 7, all marked as system modules, each with one constraint for
            // the plan; items 0 to 5 get value 1 and item 6, offered module 7, gets 0.
            for (int i = 0; i < 7; i++)
            {
                string _item = "SOMSightPlanModularityList[" + i + "].";
                _form[_item + "Id"] = (i + 1).ToString();
                _form[_item + "IsSystemModule"] = "true";
                _form[_item + "ContraintsList[0].PlanId"] = _tenant.Plan;
                _form[_item + "ContraintsList[0].Value"] = i < 6 ? "1" : "0";
            }
            await _admin.PostAsync("/AdminPlansModularity/SavePlanDetails", _form);
            // A successful save redirects back to the list page.
            Assert.Equal("/AdminPlansModularity", _admin.Path);
            // Only offered module 7's value differs from the '1' NewTenantAsync seeded for all
            // seven; after the save the menu must keep /AssessmentBoard/Index/3 and lose every
            // /MyPlatform/Index link.
            string _menu = await MenuAsync(_tenant, _user);
            Assert.Contains("/AssessmentBoard/Index/3", _menu);
            Assert.DoesNotContain("/MyPlatform/Index", _menu);
        }

        [Fact]
        public async Task UserDownloadsTheAgentAndOpensThePlatform()
        {
            var _tenant = await NewTenantAsync();
            string _user = await NewCompanyUserAsync(_tenant);
            var _company = await SignInAsync(_tenant, _user);
            // The platform page for sub-module 2 must offer the agent download link.
            Assert.Contains("DownloadAgent?pId=2", await _company.GetAsync("/MyPlatform/Index/2"));
            // The body must start with PK, the signature a ZIP archive begins with.
            Assert.StartsWith("PK", await _company.GetAsync("/MyPlatform/DownloadAgent?pId=2"));

            // Reporting the download redirects back to the platform page for sub-module 2.
            var _board = await _company.GetAsync("/MyPlatform/AgentDownloaded?pId=2");
            Assert.Equal("/MyPlatform/Index/2", _company.Path);
            // The platform link is fetched with a fresh HttpClient that holds none of the site's
            // cookies, and must still show the user's organisation.
            Assert.Contains("Organisation: Company " + _user, await new HttpClient().GetStringAsync(Regex.Match(_board, "id=\"platform\" href=\"([^\"]+)\"").Groups[1].Value));
            // MeasureMyPlataform returns JSON whose _data field holds a URL; that URL too must
            // show the organisation without the site's cookies.
            Assert.Contains("Organisation: Company " + _user, await new HttpClient().GetStringAsync(Regex.Match(await _company.GetAsync("/ChooseAnAction/MeasureMyPlataform"), "\"_data\":\"([^\"]+)\"").Groups[1].Value));
            Assert.True(MailExists("Company " + _user));
            // Exactly two CRM activities must be queued for the user; the query sorts them by
            // TypeActivity, so the expected array must list their integer values in ascending
            // order for Assert.Equal to match element by element.
            using (var _db = Database())
                Assert.Equal(new[] { (int)ActivityProcess.Deactivated_User, (int)ActivityProcess.Assessment_Basic }, await _db.QueryAsync<int>("select TypeActivity from NS_TblCRMQueue where UserId = @_user::uuid order by TypeActivity", new { _user }));
        }

        [Fact]
        public async Task TrialRequestIsMailedToTheConsultantsAndCounted()
        {
            var _tenant = await NewTenantAsync();
            string _user = await NewCompanyUserAsync(_tenant);
            var _company = await SignInAsync(_tenant, _user);

            // An empty form is enough for the trial request; a result of 1 means success.
            Assert.Contains("\"result\":1", await _company.PostAsync("/MyBoard/MailTrial", Form()));
            // MyBoard must count the single request.
            Assert.Contains("Trial requests sent: 1", await _company.GetAsync("/MyBoard"));
            // The mail to the consultants must carry the user's e-mail.
            Assert.True(MailExists(_user + "@company.test"));
        }

        private class Tenant
        {
            /// <summary>
            /// Fixed at construction; Subdomain, and through it the tenant's name, derive from it.
            /// </summary>
            public Guid Id { get; } = Guid.NewGuid();
            public string Subdomain { get; set; }
            public string Plan { get; set; }
        }

        private static async Task<Tenant> NewTenantAsync()
        {
            var _tenant = new Tenant();
            // 't' followed by the first 12 hex digits of Id, 13 characters in all; the same text
            // is stored as the tenant's name.
            _tenant.Subdomain = "t" + _tenant.Id.ToString("N").Substring(0, 12);
            // Dapper binds @Id and @Subdomain from the Tenant's properties. Only the last
            // statement returns a row, the new plan's id, which becomes Plan as text because form
            // fields and constraint values take it as text. Module 4 gets sub-module 2 as its
            // default for this tenant.
            using (var _db = Database())
                _tenant.Plan = (await _db.ExecuteScalarAsync<int>(@"insert into NS_TblTenant (Id, Name, TenantSubdomain) values (@Id, @Subdomain, @Subdomain);
insert into NS_tblModuleDefaultSubModule (ModuleId, TenantId, DefaultSubModuleId) values (4, @Id, 2);
insert into NS_TblSOMSightPlan (TenantId, PlanName, DisplayOrder) values (@Id, 'Plan', 1) returning Id", _tenant)).ToString();
            // Must run after Plan is set, since both statements bind it (cast back to int where
            // needed). Every offered module with Id up to 7 gets value '1' for the plan, and
            // modules 1 to 4 each get one allowing constraint in zone 4 whose value is the plan
            // id.
            using (var _db = Database())
                await _db.ExecuteAsync(@"insert into NS_TblSOMSightPlanModularity (TenantId, SOMSightPlanId, SOMSightOferedModuleId, Value) select @Id, @Plan::int, Id, '1' from NS_TblSOMSightOfferedModule where Id <= 7;
insert into NS_tblModuleConstraint (ModuleId, ZoneId, TenantId, Value, IsAllowed) select Id, 4, @Id, @Plan, true from NS_tblModule where Id <= 4", _tenant);
            return _tenant;
        }

        /// <summary>
        /// A company user of the tenant (e-mail &lt;id&gt;@company.test, password Company123!, company "Company &lt;id&gt;")
        /// </summary>
        private static async Task<string> NewCompanyUserAsync(Tenant pTenant, int? pCampaignId = null, int? pCountryId = null)
        {
            // The one id serves as user id, user name, e-mail local part and company-name suffix.
            var _id = Guid.NewGuid();
            // Password hash and role are copied from the seeded company account, so the new user
            // signs in with that account's password; if that account is missing, the select yields
            // no row and nothing is inserted. A null campaign or country is stored as null.
            using (var _db = Database())
                await _db.ExecuteAsync(@"insert into NS_TblUser (Id, UserName, Email, EmailConfirmed, PasswordHash, TenantId, RoleId, CompanyName, CampaignId, CountryId)
select @_id, @_id::text, @_id::text || '@company.test', true, PasswordHash, @Id, RoleId, 'Company ' || @_id::text, @pCampaignId, @pCountryId from NS_TblUser where Email = 'company@somsight.local'", new { _id, pTenant.Id, pCampaignId, pCountryId });
            return _id.ToString();
        }

        private static async Task<SiteClient> SignInAsync(Tenant pTenant, string pUser)
        {
            // The client is bound to the tenant's subdomain, so the sign-in happens within that
            // tenant.
            var _site = new SiteClient(pTenant.Subdomain);
            await _site.SignInAsync(pUser + "@company.test", "Company123!");
            return _site;
        }

        private static async Task<string> MenuAsync(Tenant pTenant, string pUser)
        {
            // Signs in anew on every call, so each menu reflects the configuration at that moment
            // through a fresh session.
            return await (await SignInAsync(pTenant, pUser)).GetAsync("/MyBoard");
        }

        private static async Task<bool[]> HasAssessmentsAsync(Tenant pTenant, string pUser)
        {
            string _menu = await MenuAsync(pTenant, pUser);
            // The first element tells whether the menu links to /AssessmentBoard/Index/1, the
            // second whether it links to /AssessmentBoard/Index/2.
            return new[] { _menu.Contains("/AssessmentBoard/Index/1"), _menu.Contains("/AssessmentBoard/Index/2") };
        }

        /// <summary>
        /// The administrator of www working on the tenant
        /// </summary>
        private static async Task<SiteClient> AdminAsync(Tenant pTenant)
        {
            // No subdomain is given: the administrator signs in on www and then selects the
            // tenant, so later admin requests act on it.
            var _site = new SiteClient();
            await _site.SignInAsync("admin@somsight.local", "Admin123!");
            await _site.PostAsync("/AdminChooseATenant/SetSelectedTenantId", Form("optTenant", pTenant.Id.ToString(), "redirectUrl", "/AdminHome"));
            return _site;
        }

        private static Dictionary<string, string> Form(params string[] pPairs)
        {
            // Consecutive strings become key/value pairs: Form("a", "1", "b", "2") gives {a: 1, b:
            // 2}, Form() gives an empty dictionary, an odd trailing key is dropped by the halved
            // range, and a repeated key makes ToDictionary throw.
            return Enumerable.Range(0, pPairs.Length / 2).ToDictionary(x => pPairs[2 * x], x => pPairs[2 * x + 1]);
        }

        private static NpgsqlConnection Database()
        {
            // SOMSIGHT_DB picks the database name, with somsight when the variable is unset.
            return new NpgsqlConnection("Host=127.0.0.1;Port=5432;Username=somsight;Password=somsight;Database=" + (Environment.GetEnvironmentVariable("SOMSIGHT_DB") ?? "somsight"));
        }

        /// <summary>
        /// Whether a mail to the consultants holding the text is in the pickup directory
        /// </summary>
        private static bool MailExists(string pText)
        {
            var _root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries' directory until one of its ancestors contains
            // src/SOMSight.
            while (!Directory.Exists(Path.Combine(_root.FullName, "src", "SOMSight")))
                _root = _root.Parent;
            // A mail counts only if the same .eml file holds both the text and the consultants'
            // address.
            return Directory.GetFiles(Path.Combine(_root.FullName, "src", "SOMSight", "App_Data", "mail"), "*.eml").Select(File.ReadAllText).Any(x => x.Contains(pText) && x.Contains("consultant@somsight.local"));
        }
    }
}

/*
 * Runs end-to-end checks of tenants, users, registration and passwords by driving the running site
 * through SiteClient. Most tests sign in as the seeded administrator and pick the WWW tenant
 * first, because admin pages otherwise send the client to the tenant chooser. Each test makes its
 * own records with Unique values, finds their ids in grid HTML with IdOf, and reads the mails the
 * site writes under App_Data/mail with MailTo. Tests therefore share no data beyond the seeded
 * admin and company accounts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace SOMSight.Tests
{
    /// <summary>
    /// Tenants, users and accounts over HTTP against the running site
    /// </summary>
    public class AccountsTests
    {
        /// <summary>
        /// Tenant id posted as optTenant when choosing a tenant, and expected in the chooser's
        /// radio list.
        /// </summary>
        private const string WWW = "00000000-0000-0000-0000-000000000001";

        /// <summary>
        /// Appends the first 10 of the 32 hex digits of a new GUID, so Unique("t") gives t followed
        /// by 10 hex characters; repeated runs against one database then don't collide on names,
        /// emails or subdomains.
        /// </summary>
        private static string Unique(string pPrefix)
        {
            return pPrefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>
        /// Signs in as the seeded administrator and posts the WWW tenant choice, so later admin
        /// requests on the returned client aren't redirected to /AdminChooseATenant.
        /// </summary>
        private static async Task<SiteClient> AdminOnWwwAsync()
        {
            var _site = new SiteClient();
            await _site.SignInAsync("admin@somsight.local", "Admin123!");
            await _site.PostAsync("/AdminChooseATenant/SetSelectedTenantId", new Dictionary<string, string> { { "optTenant", WWW }, { "redirectUrl", "/AdminHome" } });
            return _site;
        }

        /// <summary>
        /// Splits grid HTML on &lt;tr&gt;, takes the first row containing pText and returns the
        /// 36-character id from its pId= link; First throws when no row matches, and if several
        /// rows match the first wins, which is why callers search by Unique values.
        /// </summary>
        private static string IdOf(string pGrid, string pText)
        {
            var _row = pGrid.Split(new[] { "<tr>" }, StringSplitOptions.None).First(x => x.Contains(pText));
            return Regex.Match(_row, "pId=([0-9a-f-]{36})").Groups[1].Value;
        }

        /// <summary>
        /// The newest mail to pTo in the pickup directory, as HTML
        /// </summary>
        private static string MailTo(string pTo)
        {
            var _dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binary folder until it reaches the folder that holds
            // src/SOMSight; if none exists, Parent eventually gives null and this throws.
            while (!Directory.Exists(Path.Combine(_dir.FullName, "src", "SOMSight")))
                _dir = _dir.Parent;
            // Newest file first, so when several mails went to pTo (a welcome mail, then a reset
            // mail) the latest is returned; First throws if no file mentions pTo.
            var _file = new DirectoryInfo(Path.Combine(_dir.FullName, "src", "SOMSight", "App_Data", "mail")).GetFiles("*.eml")
                .OrderByDescending(x => x.LastWriteTimeUtc).First(x => File.ReadAllText(x.FullName).Contains(pTo));
            var _text = File.ReadAllText(_file.FullName);
            // Headers end at the first blank line (CRLF CRLF), so everything after it is taken as
            // the body.
            var _body = _text.Substring(_text.IndexOf("\r\n\r\n") + 4);
            // The whole body is decoded as base64 when that header appears anywhere in the file,
            // so this expects a single-part message.
            return _text.Contains("Content-Transfer-Encoding: base64") ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_body)) : _body;
        }

        [Fact]
        public async Task AdministratorChoosesATenantAndComesBack()
        {
            var _site = new SiteClient();
            await _site.SignInAsync("admin@somsight.local", "Admin123!");

            // No tenant has been chosen yet, so the admin page redirects to the chooser with the
            // target path URL-encoded (%2F for /).
            var _page = await _site.GetAsync("/AdminUsers");
            Assert.StartsWith("/AdminChooseATenant?redirectUrl=%2FAdminUsers", _site.Path);
            Assert.Contains("Choose a tenant", _page);
            Assert.Contains(WWW, await _site.PostAsync("/AdminChooseATenant/GetTenantRadioButtonList", new Dictionary<string, string>()));

            // Choosing a tenant sends the client on to redirectUrl, the page it first asked for.
            await _site.PostAsync("/AdminChooseATenant/SetSelectedTenantId", new Dictionary<string, string> { { "optTenant", WWW }, { "redirectUrl", "/AdminUsers" } });
            Assert.Equal("/AdminUsers", _site.Path);
        }

        [Fact]
        public async Task AdministratorAddsAndEditsATenantAndUploadsItsLogo()
        {
            var _site = await AdminOnWwwAsync();
            string _name = Unique("Tenant "), _subdomain = Unique("t");

            // An empty Name must come back with the required-field message before the valid submit
            // creates the tenant.
            var _page = await _site.SubmitAsync("/AdminTenant/Add", "/AdminTenant/Add", new Dictionary<string, string> { { "Name", "" }, { "TenantSubdomain", _subdomain } });
            Assert.Contains("The Name field is required.", _page);
            _page = await _site.SubmitAsync("/AdminTenant/Add", "/AdminTenant/Add", new Dictionary<string, string> { { "Name", _name }, { "TenantSubdomain", _subdomain }, { "Status", "true" } });
            Assert.Contains("The Tenant was created successfully", _page);

            // The grid is filtered by the unique name with AllTenant set, and IdOf reads the new
            // tenant's id from the matching row.
            var _grid = await _site.PostAsync("/AdminTenant/GridListCallBack", new Dictionary<string, string> { { "Name", _name }, { "AllTenant", "true" } });
            string _id = IdOf(_grid, _name);
            Assert.Contains(_name, await _site.GetAsync("/AdminTenant/Edit?pId=" + _id));
            _page = await _site.PostAsync("/AdminTenant/Edit", new Dictionary<string, string> { { "Id", _id }, { "Name", _name + " edited" }, { "TenantSubdomain", _subdomain }, { "Status", "true" } });
            Assert.Contains("The Tenant was updated successfully", _page);

            // Posts the same four bytes under a given file name, so only the name differs between
            // the two uploads.
            Func<string, Task<string>> _upload = pFile => _site.PostAsync("/AdminTenant/UploadMainLogo", new MultipartFormDataContent
            {
                { new StringContent(_id), "pSelectedTenantId" }, { new ByteArrayContent(new byte[] { 137, 80, 78, 71 }), "file", pFile }
            });
            // A .gif name must give result 2 and a .png name result 1; the JSON reply is checked
            // as text.
            Assert.Contains("\"result\":2", await _upload("logo.gif"));
            Assert.Contains("\"result\":1", await _upload("logo.png"));
            // A client built for the tenant's subdomain must see the uploaded logo path on its
            // login page.
            Assert.Contains("/Content/Tenants/" + _id + "/mainlogo.png", await new SiteClient(_subdomain).GetAsync("/Account/Login"));
        }

        [Fact]
        public async Task AdministratorAddsEditsCleansAndDeletesAUser()
        {
            var _site = await AdminOnWwwAsync();
            string _email = Unique("user") + "@example.com";
            var _form = new Dictionary<string, string> { { "Email", _email }, { "Password", "weakpassword" }, { "UserRoleId", "Company" } };

            // A lowercase-only password is refused before the strong one is accepted with the same
            // form.
            Assert.Contains("Password must contain", await _site.SubmitAsync("/AdminUsers/AddUser", "/AdminUsers/AddUser", _form));
            _form["Password"] = "Strong123!";
            Assert.Contains("The user was created successfully", await _site.SubmitAsync("/AdminUsers/AddUser", "/AdminUsers/AddUser", _form));

            string _id = IdOf(await _site.PostAsync("/AdminUsers/GridListCallBack", new Dictionary<string, string> { { "Email", _email } }), _email);
            Assert.Contains(_email, await _site.GetAsync("/AdminUsers/Edit?pId=" + _id));
            // Starts with the seeded administrator's email so the edit is refused as a duplicate;
            // the other fields stay as the later successful edit sends them.
            var _edit = new Dictionary<string, string> { { "Id", _id }, { "Email", "admin@somsight.local" }, { "CompanyName", "Acme" },
                { "ContactName", "Ann" }, { "ContactLastName", "Lee" }, { "Phone", "600100200" }, { "NumberOfDevices", "5" }, { "NroOfEmployees", "3" }, { "IsCorporate", "true" }, { "UserRoleId", "Company" } };
            Assert.Contains("is already in use", await _site.SubmitAsync("/AdminUsers/Edit?pId=" + _id, "/AdminUsers/Edit", _edit));
            _edit["Email"] = _email;
            // With no __RequestVerificationToken key, the bare PostAsync must not save the edit,
            // while the SubmitAsync right after, starting from the edit page, does.
            _edit.Remove("__RequestVerificationToken");
            Assert.DoesNotContain("updated successfully", await _site.PostAsync("/AdminUsers/Edit", _edit));
            Assert.Contains("The user was updated successfully", await _site.SubmitAsync("/AdminUsers/Edit?pId=" + _id, "/AdminUsers/Edit", _edit));
            Assert.Contains("Acme", await _site.PostAsync("/AdminUsers/GridListCallBack", new Dictionary<string, string> { { "Email", _email } }));
            // The new user's assessments grid must still render as a table.
            Assert.Contains("<table>", await _site.PostAsync("/AdminUsers/GridUserAssessmentsListCallBack?pUserId=" + _id, new Dictionary<string, string>()));

            // Each step opens its confirm page, then submits to the action; the delete message is
            // matched exactly as the site words it.
            Assert.Contains("The user was cleaned successfully", await _site.SubmitAsync("/AdminUsers/CleanUserConfirm?pUserId=" + _id, "/AdminUsers/CleanUser", new Dictionary<string, string> { { "pUserId", _id } }));
            Assert.Contains("The user was delete successfully", await _site.SubmitAsync("/AdminUsers/DeleteUserConfirm?pUserId=" + _id, "/AdminUsers/DeleteUser", new Dictionary<string, string> { { "pUserId", _id } }));
            // AllTenant is set so a deleted user can't still appear under another tenant.
            Assert.DoesNotContain(_email, await _site.PostAsync("/AdminUsers/GridListCallBack", new Dictionary<string, string> { { "Email", _email }, { "AllTenant", "true" } }));
        }

        [Fact]
        public async Task UsersOfADomainAreDeletedByTheAdministratorsPostAlone()
        {
            var _site = await AdminOnWwwAsync();
            string _domain = Unique("d") + ".example.com", _email = "mass@" + _domain;
            var _domainForm = new Dictionary<string, string> { { "domain", _domain } };
            await _site.SubmitAsync("/AdminUsers/AddUser", "/AdminUsers/AddUser", new Dictionary<string, string> { { "Email", _email }, { "Password", "Strong123!" }, { "UserRoleId", "Company" } });

            // Neither a GET with the domain in the query nor a bare POST of the same form may
            // delete, so the user must still be listed afterwards.
            await _site.GetAsync("/AdminUsers/DeleteUsersMassive?domain=" + _domain);
            await _site.PostAsync("/AdminUsers/DeleteUsersMassive", _domainForm);
            Assert.Contains(_email, await _site.PostAsync("/AdminUsers/GridListCallBack", new Dictionary<string, string> { { "Email", _email } }));
            // Only the submit made from the /AdminUsers page deletes; the domain is unique, so
            // exactly one user is counted as deleted and none as failed.
            Assert.Contains("Successfully 1. Failed 0", await _site.SubmitAsync("/AdminUsers", "/AdminUsers/DeleteUsersMassive", _domainForm));
            Assert.DoesNotContain(_email, await _site.PostAsync("/AdminUsers/GridListCallBack", new Dictionary<string, string> { { "Email", _email } }));
        }

        [Fact]
        public async Task MoreSavingRequestsThanDatabaseConnectionsLeaveTheSiteAnswering()
        {
            var _site = await AdminOnWwwAsync();
            string _email = Unique("conn") + "@example.com";
            await _site.SubmitAsync("/AdminUsers/AddUser", "/AdminUsers/AddUser", new Dictionary<string, string> { { "Email", _email }, { "Password", "Strong123!" }, { "UserRoleId", "Company" } });
            string _id = IdOf(await _site.PostAsync("/AdminUsers/GridListCallBack", new Dictionary<string, string> { { "Email", _email } }), _email);

            var _form = new Dictionary<string, string> { { "pUserId", _id } };
            // The first clean goes through the confirm page; the loop then repeats the post
            // directly.
            await _site.SubmitAsync("/AdminUsers/CleanUserConfirm?pUserId=" + _id, "/AdminUsers/CleanUser", _form);
            // All 110 sequential posts must report success, and afterwards the company must still
            // sign in and read its settings, showing the site still answers after the run.
            for (int _i = 0; _i < 110; _i++)
                Assert.Contains("The user was cleaned successfully", await _site.PostAsync("/AdminUsers/CleanUser", _form));

            var _company = new SiteClient();
            await _company.SignInAsync(_email, "Strong123!");
            Assert.Contains(_email, await _company.GetAsync("/Account/Settings"));
        }

        /// <summary>
        /// A complete, valid registration with matching passwords; tests change single fields to
        /// provoke one error at a time.
        /// </summary>
        private static Dictionary<string, string> RegisterForm(string pEmail)
        {
            return new Dictionary<string, string> { { "CompanyName", "Registered Co" }, { "ContactName", "Reg" }, { "ContactLastName", "Ister" }, { "Email", pEmail },
                { "Phone", "600100200" }, { "JobPosition", "CEO" }, { "NumberOfDevices", "10" }, { "NumberOfEmployees", "4" }, { "CountryId", "1" }, { "IsCorporate", "true" },
                { "Password", "Abcdef1!" }, { "PasswordConfirm", "Abcdef1!" } };
        }

        [Fact]
        public async Task CompanyRegistersSignsInResetsItsPasswordAndEditsItsProfile()
        {
            var _site = new SiteClient();
            string _email = Unique("reg") + "@example.com";

            // The settings page afterwards shows the company without a separate sign-in, and the
            // welcome mail must link to /Account/Login.
            await _site.SubmitAsync("/Account/Register", "/Account/Register", RegisterForm(_email));
            Assert.Contains("Registered Co", await _site.GetAsync("/Account/Settings"));
            Assert.Contains("/Account/Login", MailTo(_email));

            await _site.GetAsync("/Account/LogOffGet");
            // The reply is the same wording whether or not the email has an account.
            Assert.Contains("If the e-mail belongs to an account", await _site.SubmitAsync("/Account/ForgotPassword", "/Account/ForgotPassword", new Dictionary<string, string> { { "Email", _email } }));
            // MailTo now returns the reset mail, the newest for this address; the regex drops
            // scheme and host so the path goes through this client, and HtmlDecode turns entities
            // such as &amp; back into the query's characters.
            string _link = System.Net.WebUtility.HtmlDecode(Regex.Match(MailTo(_email), "href=\"https?://[^/]+(/Account/ResetPassword[^\"]+)\"").Groups[1].Value);
            var _reset = new Dictionary<string, string> { { "Password", "Newpass1!" }, { "ConfirmPassword", "Newpass1!" } };
            var _page = await _site.GetAsync(_link);
            // UserId and Code are read from the reset page's hidden fields; Code is HTML-decoded
            // because the attribute value is encoded.
            _reset["UserId"] = Regex.Match(_page, "name=\"UserId\"[^>]*value=\"([^\"]+)\"").Groups[1].Value;
            _reset["Code"] = System.Net.WebUtility.HtmlDecode(Regex.Match(_page, "name=\"Code\"[^>]*value=\"([^\"]+)\"").Groups[1].Value);
            Assert.Contains("Your password was changed", await _site.SubmitAsync(_link, "/Account/ResetPassword", _reset));
            // Submitting the same link and code again must fail, so a reset code works only once.
            Assert.Contains("The link is not valid", await _site.SubmitAsync(_link, "/Account/ResetPassword", _reset));

            await _site.SignInAsync(_email, "Newpass1!");
            var _profile = RegisterForm(_email);
            _profile["CompanyName"] = "Renamed Co";
            _profile["Phone"] = "1";
            // Phone "1" must fail the Phone field rule; restoring the registration number then
            // lets the renamed profile save.
            Assert.Contains("The field Phone must be", await _site.SubmitAsync("/Account/EditProfile", "/Account/EditProfile", _profile));
            _profile["Phone"] = "600100200";
            Assert.Contains("Your profile was saved", await _site.SubmitAsync("/Account/EditProfile", "/Account/EditProfile", _profile));
            Assert.Contains("Renamed Co", await _site.GetAsync("/Account/Settings"));
        }

        [Fact]
        public async Task RegistrationRefusesAnEmailInUseAWeakPasswordAndPasswordsThatDiffer()
        {
            var _site = new SiteClient();
            var _form = RegisterForm("company@somsight.local");
            Assert.Contains("The e-mail company@somsight.local is already in use.", await _site.SubmitAsync("/Account/Register", "/Account/Register", _form));

            _form = RegisterForm(Unique("weak") + "@example.com");
            // abcdefg1 has no uppercase letter or symbol; the page must mention Password and stay
            // on /Account/Register.
            _form["Password"] = _form["PasswordConfirm"] = "abcdefg1";
            Assert.Contains("Password", await _site.SubmitAsync("/Account/Register", "/Account/Register", _form));
            Assert.Equal("/Account/Register", _site.Path);

            _form["Password"] = "Abcdef1!";
            // The confirmation differs only in its last character, giving a field validation error
            // while the page stays on /Account/Register.
            _form["PasswordConfirm"] = "Abcdef1?";
            var _page = await _site.SubmitAsync("/Account/Register", "/Account/Register", _form);
            Assert.Equal("/Account/Register", _site.Path);
            Assert.Contains("field-validation-error", _page);
        }
    }
}

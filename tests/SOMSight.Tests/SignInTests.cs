/*
 * Signs in and out against the running site through SiteClient, checking the final path after
 * redirects and the text of the page reached.
 */
using System.Threading.Tasks;
using Xunit;

namespace SOMSight.Tests
{
    /// <summary>
    /// Sign-in over HTTP against the running site with the seeded users
    /// </summary>
    public class SignInTests
    {
        [Fact]
        public async Task AdministratorSignsInReachesAdminHomeAndSignsOut()
        {
            var _site = new SiteClient();

            var _page = await _site.SignInAsync("admin@somsight.local", "Admin123!");

            Assert.StartsWith("/AdminHome", _site.Path);
            Assert.Contains("AdminTenant", _page);
            Assert.Contains("admin@somsight.local", _page);

            // Logging off posts the anti-forgery token taken from the admin home page and no other
            // fields.
            await _site.SubmitAsync("/AdminHome", "/Account/LogOff", new System.Collections.Generic.Dictionary<string, string>());
            await _site.GetAsync("/AdminHome");
            // After sign-out, the admin home redirects to the login page.
            Assert.StartsWith("/Account/Login", _site.Path);
        }

        [Fact]
        public async Task WrongPasswordShowsTheFormAgainWithItsError()
        {
            var _site = new SiteClient();

            var _page = await _site.SignInAsync("admin@somsight.local", "not-the-password");

            // A refused sign-in does not redirect: the path stays on the login page and the form
            // is shown again.
            Assert.Equal("/Account/Login", _site.Path);
            Assert.Contains("The e-mail or the password is not correct.", _page);
        }

        [Fact]
        public async Task UnknownSubdomainGoesToErrorPage()
        {
            var _site = new SiteClient("nosuchtenant");

            var _page = await _site.GetAsync("/");

            Assert.Equal("/Error", _site.Path);
            Assert.Contains("does not exist", _page);
        }
    }
}

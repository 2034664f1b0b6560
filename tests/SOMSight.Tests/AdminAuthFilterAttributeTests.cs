/*
 * Checks AdminAuthFilterAttribute's role decision without a web server: a fake context carries a
 * signed-in principal and a session user with one role, and the filter must accept listed roles
 * and refuse unlisted roles and new sessions.
 */
using System.Security.Principal;
using System.Web;
using SOMSight.Models.Account;
using SOMSight.Utils.Extensions;
using Xunit;

namespace SOMSight.Tests
{
    public class AdminAuthFilterAttributeTests
    {
        /// <summary>
        /// Exposes the filter's role check
        /// </summary>
        private class Filter : AdminAuthFilterAttribute
        {
            public Filter(params string[] roles) : base(roles)
            {
            }

            /// <summary>
            /// AuthorizeCore is protected, so this subclass is how the tests reach it.
            /// </summary>
            public bool Check(HttpContextBase pContext) => AuthorizeCore(pContext);
        }

        /// <summary>
        /// The role goes into both the principal and the session user, so only the filter's role
        /// list or pNewSession changes the outcome.
        /// </summary>
        private static FakeHttpContext SignedIn(string pRole, bool pNewSession = false)
        {
            var _context = new FakeHttpContext("www.localhost", new GenericPrincipal(new GenericIdentity("admin@somsight.local"), new[] { pRole }), pNewSession);
            _context.Session.SetCurrentUser(new UserSession { UserName = "admin@somsight.local", UserRole = pRole });
            return _context;
        }

        [Fact]
        public void ListedRolePasses()
        {
            Assert.True(new Filter("Administrator", "Consultant").Check(SignedIn("Consultant")));
        }

        [Fact]
        public void UnlistedRoleIsRefused()
        {
            Assert.False(new Filter("Administrator").Check(SignedIn("Consultant")));
        }

        [Fact]
        public void NewSessionIsRefused()
        {
            // The role matches, so the refusal comes from the new session alone.
            Assert.False(new Filter("Administrator").Check(SignedIn("Administrator", true)));
        }
    }
}

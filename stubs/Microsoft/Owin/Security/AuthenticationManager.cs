// Stand-in for Microsoft.Owin.Security's IAuthenticationManager: sign-in is a FormsAuthentication ticket cookie.
using System;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using Microsoft.AspNet.Identity;

namespace Microsoft.Owin.Security
{
    public class AuthenticationProperties
    {
        /// <summary>
        /// Only IsPersistent exists; the library's AuthenticationProperties also carries issue and
        /// expiry times, a redirect URI and a dictionary of extra items.
        /// </summary>
        public bool IsPersistent { get; set; }
    }

    /// <summary>
    /// The library's interface also exposes the current User, Challenge, AuthenticateAsync and
    /// more; only sign-in and sign-out exist here.
    /// </summary>
    public interface IAuthenticationManager
    {
        void SignIn(params ClaimsIdentity[] identities);
        void SignIn(AuthenticationProperties properties, params ClaimsIdentity[] identities);
        void SignOut(params string[] authenticationTypes);
    }

    /// <summary>Writes a FormsAuthentication ticket: Name = user name, UserData = roles joined by ','.</summary>
    sealed class FormsAuthenticationManager : IAuthenticationManager
    {
        readonly HttpContextBase http;

        public FormsAuthenticationManager(HttpContextBase http) { this.http = http; }

        public void SignIn(params ClaimsIdentity[] identities) => SignIn(new AuthenticationProperties(), identities);

        public void SignIn(AuthenticationProperties properties, params ClaimsIdentity[] identities)
        {
            var id = identities?.FirstOrDefault() ?? throw new ArgumentException("No identity to sign in.", nameof(identities));
            var roles = id.FindAll(id.RoleClaimType).Select(c => c.Value).ToArray();
            var now = DateTime.Now;
            var ticket = new FormsAuthenticationTicket(2, id.Name, now, now.Add(FormsAuthentication.Timeout),
                properties?.IsPersistent == true, string.Join(",", roles), FormsAuthentication.FormsCookiePath);
            var cookie = Cookie(FormsAuthentication.Encrypt(ticket));
            if (ticket.IsPersistent) cookie.Expires = ticket.Expiration;
            http.Response.Cookies.Set(cookie);
            http.User = new GenericPrincipal(new FormsIdentity(ticket), roles);
        }

        public void SignOut(params string[] authenticationTypes)
        {
            if (authenticationTypes != null && authenticationTypes.Length > 0
                && !authenticationTypes.Contains(DefaultAuthenticationTypes.ApplicationCookie)) return;
            var cookie = Cookie("");
            cookie.Expires = new DateTime(1999, 10, 12);
            http.Response.Cookies.Set(cookie);
            http.User = new GenericPrincipal(new GenericIdentity(""), new string[0]);
        }

        static HttpCookie Cookie(string value)
        {
            var cookie = new HttpCookie(FormsAuthentication.FormsCookieName, value)
            {
                HttpOnly = true, Path = FormsAuthentication.FormsCookiePath, Secure = FormsAuthentication.RequireSSL
            };
            if (!string.IsNullOrEmpty(FormsAuthentication.CookieDomain)) cookie.Domain = FormsAuthentication.CookieDomain;
            return cookie;
        }
    }
}

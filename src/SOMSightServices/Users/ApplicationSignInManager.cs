/*
 * Ties ASP.NET Identity's sign-in flow to the site's User type, keyed by Guid.
 */
using System;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin.Security;
using SOMSightModels.Users;

namespace SOMSightServices.Users
{
    /// <summary>
    /// Signs users in with the application cookie
    /// </summary>
    public class ApplicationSignInManager : SignInManager<User, Guid>
    {
        /// <summary>
        /// The base checks credentials through the user manager and hands the signed-in identity to
        /// the authentication manager.
        /// </summary>
        public ApplicationSignInManager(ApplicationUserManager pUserManager, IAuthenticationManager pAuthenticationManager) : base(pUserManager, pAuthenticationManager)
        {
        }
    }
}

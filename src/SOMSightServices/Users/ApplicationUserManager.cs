using System;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin.Security.DataProtection;
using SOMSightModels.Users;

namespace SOMSightServices.Users
{
    /// <summary>
    /// The user manager of the site: hashed passwords and reset tokens protected by the data protection provider
    /// </summary>
    public class ApplicationUserManager : UserManager<User, Guid>
    {
        public ApplicationUserManager(IUserStore<User, Guid> pStore, IDataProtectionProvider pDataProtectionProvider) : base(pStore)
        {
            UserTokenProvider = new DataProtectorTokenProvider<User, Guid>(pDataProtectionProvider.Create("ASP.NET Identity"));
        }
    }
}

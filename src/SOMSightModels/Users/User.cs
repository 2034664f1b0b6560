using System;
using Microsoft.AspNet.Identity;

namespace SOMSightModels.Users
{
    /// <summary>
    /// A user of a tenant (NS_TblUser); its UserName is a Guid, it signs in with its e-mail
    /// </summary>
    public class User : IUser<Guid>
    {
        public Guid Id { get; set; }

        public string UserName { get; set; }

        public string Email { get; set; }

        public string PasswordHash { get; set; }

        public Guid TenantId { get; set; }

        public Guid? RoleId { get; set; }

        public string CompanyName { get; set; }
    }
}

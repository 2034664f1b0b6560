using System;
using System.Collections.Generic;

namespace SOMSightModels.Users
{
    /// <summary>
    /// RolesDef: the names of the roles (NS_TblRole)
    /// </summary>
    public static class RolesDef
    {
        public const string Administrator = "Administrator";
        public const string Consultant = "Consultant";
        public const string ConsultantAdvanced = "Consultant Advanced";
        public const string TenantAdministrator = "Tenant Administrator";
        public const string Company = "Company";

        /// <summary>
        /// The five role names
        /// </summary>
        public static IEnumerable<string> GetRoles()
        {
            return new[] { Administrator, Consultant, ConsultantAdvanced, TenantAdministrator, Company };
        }
    }
}

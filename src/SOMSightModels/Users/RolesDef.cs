using System;
using System.Collections.Generic;

namespace SOMSightModels.Users
{
    /// <summary>
    /// RolesDef
    /// </summary>
    public static class RolesDef
    {
        public static IEnumerable<string> GetRoles()
        {
            throw new NotImplementedException();
        }
    }
}

using System;
using ISOMSightServices.Users;

namespace SOMSightServices.Users
{
    /// <summary>
    /// TempUsersService
    /// </summary>
    public class TempUsersService : ITempUsersService
    {
        public Guid CreateUser(Guid pTenantId)
        {
            throw new NotImplementedException();
        }
    }
}

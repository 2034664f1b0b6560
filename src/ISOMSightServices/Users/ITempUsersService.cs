using System;

namespace ISOMSightServices.Users
{
    /// <summary>
    /// ITempUsersService
    /// </summary>
    public interface ITempUsersService
    {
        Guid CreateUser(Guid pTenantId);
    }
}

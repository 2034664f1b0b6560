/*
 * Declares one synchronous call that takes a tenant Guid and returns a Guid.
 */
using System;

namespace ISOMSightServices.Users
{
    public interface ITempUsersService
    {
        Guid CreateUser(Guid pTenantId);
    }
}

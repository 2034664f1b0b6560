/*
 * Creates a temp user under a tenant and returns its new Guid.
 */
using System;

namespace ISOMSightRepositories.Users
{
    public interface ITempUsersRepository
    {
        Guid Create(Guid pTenantId);
    }
}

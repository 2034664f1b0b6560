using System;

namespace ISOMSightRepositories.Users
{
    /// <summary>
    /// ITempUsersRepository
    /// </summary>
    public interface ITempUsersRepository
    {
        Guid Create(Guid pTenantId);
    }
}

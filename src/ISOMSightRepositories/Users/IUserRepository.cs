using System;

namespace ISOMSightRepositories.Users
{
    /// <summary>
    /// IUserRepository
    /// </summary>
    public interface IUserRepository
    {

    }
}

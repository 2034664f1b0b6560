using System;
using ISOMSightRepositories.Users;

namespace SOMSightRepositories.Users
{
    /// <summary>
    /// UserRepository
    /// </summary>
    public class UserRepository : IUserRepository
    {

    }
}

using System;
using ISOMSightRepositories.Users;

namespace SOMSightRepositories.Users
{
    /// <summary>
    /// TempUsersRepository
    /// </summary>
    public class TempUsersRepository : ITempUsersRepository
    {

    }
}

using System;
using ISOMSightRepositories.Users;
using ISOMSightServices.Users;

namespace SOMSightServices.Users
{
    public class TempUsersService : ITempUsersService
    {
        private readonly ITempUsersRepository tempUsersRepository;

        public TempUsersService(ITempUsersRepository pTempUsersRepository)
        {
            tempUsersRepository = pTempUsersRepository;
        }

        /// <summary>
        /// A new temporary user of the tenant for the free assessment; its id goes into the TEMP_USER_INDENTIFIER cookie
        /// </summary>
        public Guid CreateUser(Guid pTenantId)
        {
            return tempUsersRepository.Create(pTenantId);
        }
    }
}

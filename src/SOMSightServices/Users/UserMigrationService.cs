using System;
using System.Threading.Tasks;
using ISOMSightServices.Users;

namespace SOMSightServices.Users
{
    /// <summary>
    /// UserMigrationService
    /// </summary>
    public class UserMigrationService : IUserMigrationService
    {
        public Task UpdateLeads(string pLanguageId)
        {
            throw new NotImplementedException();
        }
    }
}

using System;
using System.Threading.Tasks;

namespace ISOMSightServices.Users
{
    /// <summary>
    /// IUserMigrationService
    /// </summary>
    public interface IUserMigrationService
    {
        Task UpdateLeads(string pLanguageId);
    }
}

/*
 * Declares one awaitable operation that takes a language id string and gives no result.
 */
using System;
using System.Threading.Tasks;

namespace ISOMSightServices.Users
{
    public interface IUserMigrationService
    {
        Task UpdateLeads(string pLanguageId);
    }
}

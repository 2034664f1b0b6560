using System.Threading.Tasks;
using ISOMSightRepositories.Users;
using ISOMSightServices;
using ISOMSightServices.Users;
using Microsoft.Xrm.Sdk;

namespace SOMSightServices.Users
{
    /// <summary>
    /// UserMigrationService: brings the CRM leads of the users up to date with their data in SOMSight
    /// </summary>
    public class UserMigrationService : IUserMigrationService
    {
        private readonly IUserRepository userRepository;
        private readonly ICRMServices crmServices;

        public UserMigrationService(IUserRepository pUserRepository, ICRMServices pCRMServices)
        {
            userRepository = pUserRepository;
            crmServices = pCRMServices;
        }

        /// <summary>
        /// Updates the lead of every user that has one, with the language of its texts
        /// </summary>
        public async Task UpdateLeads(string pLanguageId)
        {
            foreach (var _lead in await userRepository.GetCRMLeadsAsync())
            {
                if (crmServices.GetCRMLeadById(_lead.Id) == null)
                    continue;
                await crmServices.UpdateCRMLeadAsync(_lead, false);
                crmServices.SaveCRMRecord(new Entity("lead", _lead.Id) { ["new_languagecode"] = pLanguageId });
            }
        }
    }
}

using System;
using System.Threading.Tasks;
using SOMSightModels.Users;

namespace ISOMSightRepositories.Users
{
    /// <summary>
    /// IUserRepository: the users of NS_TblUser with their role and tenant
    /// </summary>
    public interface IUserRepository
    {
        /// <summary>
        /// The UserName of the user of that e-mail (case-insensitive) in that tenant; null if none
        /// </summary>
        Task<string> GetUserNameByEmailAsync(string pEmail, Guid pTenantId);

        /// <summary>
        /// The user of that UserName; null if none
        /// </summary>
        Task<UserDTO> GetByUserNameAsync(string pUserName);

        /// <summary>
        /// The user of that id; null if none
        /// </summary>
        Task<UserDTO> GetByIdAsync(Guid pUserId);

        /// <summary>
        /// Stores the user's profile and counters
        /// </summary>
        Task UpdateAsync(UserDTO pUser);

        /// <summary>
        /// Sets one of the user's flags (HasDownloadedSAMLiveAgent, HasDownloadedSAM360Agent, HasAssessmentBasic)
        /// </summary>
        void SetFlag(Guid pUserId, string pFlag);

        Task SetSAM360IdsAsync(Guid pUserId, int? pSAM360OrganisationId, int? pSAM360UserId);
    }
}

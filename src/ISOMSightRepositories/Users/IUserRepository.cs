using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.CRM;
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
        /// Every user as a CRM lead (the lead id is the UserName; country, state and campaign as their CRM records)
        /// </summary>
        Task<IEnumerable<CRMLeadDTO>> GetCRMLeadsAsync();

        /// <summary>
        /// Copies the contact data of a CRM lead to the user whose UserName is the lead's id
        /// </summary>
        Task UpdateFromCRMLeadAsync(CRMLeadDTO pLead);

        /// <summary>
        /// Sets one of the user's flags (HasDownloadedSAMLiveAgent, HasDownloadedSAM360Agent, HasAssessmentBasic)
        /// </summary>
        Task SetFlagAsync(Guid pUserId, string pFlag);

    
        Task<IEnumerable<UserDTO>> GetAllAsync();

        /// <summary>
        /// A page of the users the filter keeps, the newest first
        /// </summary>
        Task<IEnumerable<UserDTO>> GetAllAsync(FilterUserGridDTO pFilter, int pPage, int pPageSize);

        Task<int> CountAsync(FilterUserGridDTO pFilter);

        /// <summary>
        /// Saves the profile of the user; a null Email, SOMSightPlanId or UserRoleId (role name) keeps the stored one
        /// </summary>
        Task UpdateAsync(UserDTO pUser);

        /// <summary>
        /// Removes what the user did (assessments, measures, trial requests) and keeps the user
        /// </summary>
        void Clean(Guid pUserId);

        /// <summary>
        /// Removes what the user did and the user
        /// </summary>
        void Remove(Guid pUserId);

        Task SetSAM360IdsAsync(Guid pUserId, int? pSAM360OrganisationId, int? pSAM360UserId);

        /// <summary>
        /// One page of the Company users the filter finds, then a row carrying only their number (Total) when there are any
        /// </summary>
        List<CompanyUserDTO> GetCompanies(FilterCompanyGridDTO pFilter, int pPage, int pPageSize);
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNet.Identity;
using SOMSightModels.MyPlatform;
using SOMSightModels.Users;

namespace ISOMSightServices.Users
{
    public interface IUserService
    {
        int CleanUser(Guid pUserId);

        int GetDataItemsCount(List<CompanyUserDTO> pCompanies);

        int RemoveUserOfSomsight(Guid pUserId);

        List<CompanyUserDTO> GetAssessmentUserByCompany(FilterCompanyGridDTO pFilter, int? pPage, int? pPageSize);

        Task SyncronizeUsers();

        Task UpdateHasAssessmentAdvancedAsync(Guid pUserId);

        Task UpdateHasAssessmentBasicAsync(Guid pUserId);

        Task UpdateUserAsync(UserDTO pUser);

        Task<IdentityResult> UpdateUserAdmin(UserDTO pUser, string pCurrentRole);

        Task<IEnumerable<UserDTO>> GetAllUsersAsync();

        Task<IEnumerable<UserDTO>> GetAllUsersAsync(FilterUserGridDTO pFilter, int pPage, int pPageSize);

        Task<int> GetAllNumberOfItemsAsync(FilterUserGridDTO pFilter);

        Task<MyPlatformResultDTO> GetSAMClientByUserIdAsync(Guid pUserId);

        Task<RegisterUserResultDTO> Register(UserDTO pUser, string pPassword, bool pEmailConfirmed);

        Task<UserDTO> GetbyUserIdAsync(Guid pUserId);

        Task<UserDTO> GetbyUserNameAsync(string pUserName);

        /// <summary>
        /// The user of that e-mail in that tenant; null if none
        /// </summary>
        Task<UserDTO> GetbyEmailAsync(string pEmail, Guid pTenantId);

        Task<string> GeneratePasswordResetTokenAsync(Guid pUserId);

        /// <summary>
        /// Sets the password when pCode is a reset token of the user still valid
        /// </summary>
        Task<IdentityResult> ResetPasswordAsync(Guid pUserId, string pCode, string pPassword);

        /// <summary>
        /// Signs in the user of that e-mail in that tenant (issues the sign-in cookie); the user, or null when the
        /// e-mail is unknown in the tenant or the password is wrong
        /// </summary>
        Task<UserDTO> PasswordSignInAsync(string pEmail, string pPassword, Guid pTenantId);

        void MarkMeasureMyPlatformAgentDownloadedSAM360(Guid pUserId);

        void MarkMeasureMyPlatformAgentDownloadedSAMLive(Guid pUserId);

        void SignOut(string pAuthenticationType);
    }
}

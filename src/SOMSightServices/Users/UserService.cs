/*
 * Handles a tenant's users: registration, profile and password edits, password sign-in and
 * sign-out, flag updates, CRM lead creation, and removal. Users are found by e-mail only within a
 * tenant. The repository maps an e-mail and a tenant to a UserName, and that UserName is the
 * user's Guid id as text, set at registration. Identity work (creating users, resetting passwords,
 * signing in) goes through the ASP.NET Identity sign-in manager and its UserManager. Profile
 * fields, roles and flags are written through the user repository after the Identity step
 * succeeds. Removal and cleaning turn any exception into 1 and success into 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ISOMSightRepositories.Users;
using ISOMSightServices;
using ISOMSightServices.Users;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin.Security;
using SOMSightModels.MyPlatform;
using SOMSightModels.Users;

namespace SOMSightServices.Users
{
    /// <summary>
    /// UserService: the users of a tenant, their sign-in and sign-out
    /// </summary>
    public class UserService : IUserService
    {
        private readonly ApplicationSignInManager signInManager;
        private readonly IAuthenticationManager authenticationManager;
        private readonly IUserRepository userRepository;
        private readonly ICRMServices crmServices;

        public UserService(ApplicationSignInManager pSignInManager, IAuthenticationManager pAuthenticationManager, IUserRepository pUserRepository, ICRMServices pCRMServices)
        {
            signInManager = pSignInManager;
            authenticationManager = pAuthenticationManager;
            userRepository = pUserRepository;
            crmServices = pCRMServices;
        }

        public int CleanUser(Guid pUserId)
        {
            // Any exception from the clean is swallowed and reported as 1.
            return Run(() => userRepository.Clean(pUserId));
        }

        public int GetDataItemsCount(List<CompanyUserDTO> pCompanies)
        {
            // An empty list sums to 0, while a null list makes Sum throw.
            return pCompanies.Sum(x => x.Total);
        }

        public int RemoveUserOfSomsight(Guid pUserId)
        {
            return Run(() => userRepository.Remove(pUserId));
        }

        public List<CompanyUserDTO> GetAssessmentUserByCompany(FilterCompanyGridDTO pFilter, int? pPage, int? pPageSize)
        {
            // The page and the page size must both be set, because .Value on a null one throws
            // InvalidOperationException.
            return userRepository.GetCompanies(pFilter, pPage.Value, pPageSize.Value);
        }

        /// <summary>
        /// Creates in the CRM the lead of every user that has none (the lead id is the user's UserName)
        /// </summary>
        public async Task SyncronizeUsers()
        {
            // Leads are checked against the CRM one at a time; only those the CRM returns null for
            // are sent, with true as the second argument.
            foreach (var _lead in await userRepository.GetCRMLeadsAsync())
                if (crmServices.GetCRMLeadById(_lead.Id) == null)
                    await crmServices.UpdateCRMLeadAsync(_lead, true);
        }

        public Task UpdateHasAssessmentAdvancedAsync(Guid pUserId)
        {
            // The flag is named by a plain string here, while the Mark methods below name theirs
            // with nameof.
            return userRepository.SetFlagAsync(pUserId, "HasAssessmentAdvanced");
        }

        public Task UpdateHasAssessmentBasicAsync(Guid pUserId)
        {
            return userRepository.SetFlagAsync(pUserId, "HasAssessmentBasic");
        }

        public Task UpdateUserAsync(UserDTO pUser)
        {
            return userRepository.UpdateAsync(pUser);
        }

        /// <summary>
        /// Saves the user's profile, the new password when one is given and, when an Administrator edits, the role
        /// </summary>
        public async Task<IdentityResult> UpdateUserAdmin(UserDTO pUser, string pCurrentRole)
        {
            // _current supplies the tenant scope and the UserName that the e-mail check compares
            // against.
            var _current = await userRepository.GetByIdAsync(pUser.Id);
            // The check runs only when an e-mail is given, and it fails only when the e-mail
            // belongs to a different UserName in the same tenant. For example, user A saving A's
            // own address finds A's UserName and goes on.
            if (!string.IsNullOrWhiteSpace(pUser.Email) && await userRepository.GetUserNameByEmailAsync(pUser.Email, _current.TenantId) is string _other && _other != _current.UserName)
                return IdentityResult.Failed(EmailInUse(pUser.Email));

            if (!string.IsNullOrEmpty(pUser.ResetPassword))
            {
                // A fresh reset token is generated and spent at once, so the password is set
                // without the old one. A failed reset returns before the profile is saved.
                var _result = await signInManager.UserManager.ResetPasswordAsync(pUser.Id, await signInManager.UserManager.GeneratePasswordResetTokenAsync(pUser.Id), pUser.ResetPassword);
                if (!_result.Succeeded)
                    return _result;
            }

            // Only an Administrator edit keeps UserRoleId; for any other role, UserRoleId is set
            // to null on the caller's object before saving.
            if (pCurrentRole != RolesDef.Administrator)
                pUser.UserRoleId = null;
            // The profile is saved after the password step, so a password failure leaves the
            // profile unchanged, while a failure here after a successful reset leaves the new
            // password in place.
            await userRepository.UpdateAsync(pUser);
            return IdentityResult.Success;
        }

        public Task<IEnumerable<UserDTO>> GetAllUsersAsync()
        {
            return userRepository.GetAllAsync();
        }

        public Task<IEnumerable<UserDTO>> GetAllUsersAsync(FilterUserGridDTO pFilter, int pPage, int pPageSize)
        {
            return userRepository.GetAllAsync(pFilter, pPage, pPageSize);
        }

        public Task<int> GetAllNumberOfItemsAsync(FilterUserGridDTO pFilter)
        {
            return userRepository.CountAsync(pFilter);
        }

        public async Task<MyPlatformResultDTO> GetSAMClientByUserIdAsync(Guid pUserId)
        {
            // Copies the SAM organisation and user ids, the device count and the two
            // agent-download flags off the user record.
            var _user = await userRepository.GetByIdAsync(pUserId);
            return new MyPlatformResultDTO
            {
                SAM360OrganisationId = _user.SAM360OrganisationId, SAM360UserId = _user.SAM360UserId, NroDevices = _user.NroDevices,
                HasDownloadedSAMLiveAgent = _user.HasDownloadedSAMLiveAgent, HasDownloadedSAM360Agent = _user.HasDownloadedSAM360Agent
            };
        }

        /// <summary>
        /// Creates the user in pUser.TenantId with the hashed password, its profile, the role UserRoleId (else Company)
        /// and the plan; pEmailConfirmed: the e-mail counts as confirmed (a user an administrator creates)
        /// </summary>
        public async Task<RegisterUserResultDTO> Register(UserDTO pUser, string pPassword, bool pEmailConfirmed)
        {
            // E-mail uniqueness is checked per tenant, so the same address can register in two
            // tenants.
            if (await userRepository.GetUserNameByEmailAsync(pUser.Email, pUser.TenantId) != null)
                return new RegisterUserResultDTO { RegisterResult = IdentityResult.Failed(EmailInUse(pUser.Email)) };

            // Only these four fields go to Identity; the rest of pUser is written by the
            // repository update below.
            var _user = new User { Id = Guid.NewGuid(), Email = pUser.Email.Trim(), TenantId = pUser.TenantId, CompanyName = pUser.CompanyName };
            // The UserName is the id as text, so e-mails never act as login names. Lookups go from
            // e-mail to UserName through the repository.
            _user.UserName = _user.Id.ToString();
            // A failed create is returned as it is, and nothing else is saved.
            var _result = await signInManager.UserManager.CreateAsync(_user, pPassword);
            if (_result.Succeeded)
            {
                // pUser takes the new id, so the repository update writes profile, confirmation
                // and role onto the Identity user just created.
                pUser.Id = _user.Id;
                pUser.EmailConfirmed = pEmailConfirmed;
                // A role the caller set is kept; otherwise the user gets Company.
                pUser.UserRoleId = pUser.UserRoleId ?? RolesDef.Company;
                await userRepository.UpdateAsync(pUser);
            }
            return new RegisterUserResultDTO { RegisterResult = _result };
        }

        public async Task<UserDTO> GetbyEmailAsync(string pEmail, Guid pTenantId)
        {
            string _userName = await userRepository.GetUserNameByEmailAsync(pEmail, pTenantId);
            // Returns null when no user in that tenant has the e-mail, without a second lookup.
            return _userName == null ? null : await GetbyUserNameAsync(_userName);
        }

        public Task<string> GeneratePasswordResetTokenAsync(Guid pUserId)
        {
            return signInManager.UserManager.GeneratePasswordResetTokenAsync(pUserId);
        }

        public Task<IdentityResult> ResetPasswordAsync(Guid pUserId, string pCode, string pPassword)
        {
            return signInManager.UserManager.ResetPasswordAsync(pUserId, pCode, pPassword);
        }

        public Task<UserDTO> GetbyUserIdAsync(Guid pUserId)
        {
            return userRepository.GetByIdAsync(pUserId);
        }

        public Task<UserDTO> GetbyUserNameAsync(string pUserName)
        {
            return userRepository.GetByUserNameAsync(pUserName);
        }

        public async Task<UserDTO> PasswordSignInAsync(string pEmail, string pPassword, Guid pTenantId)
        {
            string _userName = await userRepository.GetUserNameByEmailAsync(pEmail, pTenantId);
            if (_userName == null)
                return null;

            // The two false arguments mean no persistent cookie and no lockout count on failure.
            SignInStatus _status = await signInManager.PasswordSignInAsync(_userName, pPassword, false, false);
            // Every status other than Success, such as a lockout or a required second factor,
            // gives the same null as a wrong password.
            if (_status != SignInStatus.Success)
                return null;

            return await GetbyUserNameAsync(_userName);
        }

        public void MarkMeasureMyPlatformAgentDownloadedSAM360(Guid pUserId)
        {
            // Blocks until the flag is written, and a failure surfaces as an AggregateException
            // from Wait.
            userRepository.SetFlagAsync(pUserId, nameof(UserDTO.HasDownloadedSAM360Agent)).Wait();
        }

        public void MarkMeasureMyPlatformAgentDownloadedSAMLive(Guid pUserId)
        {
            userRepository.SetFlagAsync(pUserId, nameof(UserDTO.HasDownloadedSAMLiveAgent)).Wait();
        }

        public void SignOut(string pAuthenticationType)
        {
            authenticationManager.SignOut(pAuthenticationType);
        }

        private static string EmailInUse(string pEmail)
        {
            // Shared by the register and admin-update paths, so both report the same message.
            return "The e-mail " + pEmail + " is already in use.";
        }

        /// <summary>
        /// 0 when the removal went through, 1 when it failed
        /// </summary>
        private static int Run(Action pAction)
        {
            // The exception itself is discarded, so callers see only the code and never the error.
            try
            {
                pAction();
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }
    }
}

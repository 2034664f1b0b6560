using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ISOMSightRepositories.Users;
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

        public UserService(ApplicationSignInManager pSignInManager, IAuthenticationManager pAuthenticationManager, IUserRepository pUserRepository)
        {
            signInManager = pSignInManager;
            authenticationManager = pAuthenticationManager;
            userRepository = pUserRepository;
        }

        public int CleanUser(Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public int GetDataItemsCount(List<CompanyUserDTO> pCompanies)
        {
            return pCompanies.Sum(x => x.Total);
        }

        public int RemoveUserOfSomsight(Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public List<CompanyUserDTO> GetAssessmentUserByCompany(FilterCompanyGridDTO pFilter, int? pPage, int? pPageSize)
        {
            return userRepository.GetCompanies(pFilter, pPage.Value, pPageSize.Value);
        }

        public Task SyncronizeUsers()
        {
            throw new NotImplementedException();
        }

        public Task UpdateHasAssessmentAdvancedAsync(Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public Task UpdateHasAssessmentBasicAsync(Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public Task UpdateUserAsync(UserDTO pUser)
        {
            throw new NotImplementedException();
        }

        public Task<IdentityResult> UpdateUserAdmin(UserDTO pUser, string pCurrentRole)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<UserDTO>> GetAllUsersAsync()
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<UserDTO>> GetAllUsersAsync(FilterUserGridDTO pFilter, int pPage, int pPageSize)
        {
            throw new NotImplementedException();
        }

        public Task<int> GetAllNumberOfItemsAsync(FilterUserGridDTO pFilter)
        {
            throw new NotImplementedException();
        }

        public async Task<MyPlatformResultDTO> GetSAMClientByUserIdAsync(Guid pUserId)
        {
            var _user = await userRepository.GetByIdAsync(pUserId);
            return new MyPlatformResultDTO
            {
                SAM360OrganisationId = _user.SAM360OrganisationId, SAM360UserId = _user.SAM360UserId, NroDevices = _user.NroDevices,
                HasDownloadedSAMLiveAgent = _user.HasDownloadedSAMLiveAgent, HasDownloadedSAM360Agent = _user.HasDownloadedSAM360Agent
            };
        }

        public Task<RegisterUserResultDTO> Register(UserDTO pUser, string pPassword, bool pFlag)
        {
            throw new NotImplementedException();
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

            SignInStatus _status = await signInManager.PasswordSignInAsync(_userName, pPassword, false, false);
            if (_status != SignInStatus.Success)
                return null;

            return await GetbyUserNameAsync(_userName);
        }

        public void MarkMeasureMyPlatformAgentDownloadedSAM360(Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public void MarkMeasureMyPlatformAgentDownloadedSAMLive(Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public void SignOut(string pAuthenticationType)
        {
            authenticationManager.SignOut(pAuthenticationType);
        }
    }
}

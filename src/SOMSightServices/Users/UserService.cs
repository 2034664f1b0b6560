using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNet.Identity;
using ISOMSightServices.Users;
using SOMSightModels.MyPlatform;
using SOMSightModels.Users;

namespace SOMSightServices.Users
{
    /// <summary>
    /// UserService
    /// </summary>
    public class UserService : IUserService
    {
        public int CleanUser(Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public int GetDataItemsCount(List<CompanyUserDTO> pCompanies)
        {
            throw new NotImplementedException();
        }

        public int RemoveUserOfSomsight(Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public List<CompanyUserDTO> GetAssessmentUserByCompany(FilterCompanyGridDTO pFilter, int? pPage, int? pPageSize)
        {
            throw new NotImplementedException();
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

        public Task<MyPlatformResultDTO> GetSAMClientByUserIdAsync(Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public Task<RegisterUserResultDTO> Register(UserDTO pUser, string pPassword, bool pFlag)
        {
            throw new NotImplementedException();
        }

        public Task<UserDTO> GetbyUserIdAsync(Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public Task<UserDTO> GetbyUserNameAsync(string pUserName)
        {
            throw new NotImplementedException();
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
            throw new NotImplementedException();
        }
    }
}

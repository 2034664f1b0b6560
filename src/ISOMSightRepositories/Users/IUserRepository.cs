using System;
using System.Collections.Generic;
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
        /// One page of the Company users the filter finds, then a row carrying only their number (Total) when there are any
        /// </summary>
        List<CompanyUserDTO> GetCompanies(FilterCompanyGridDTO pFilter, int pPage, int pPageSize);
    }
}

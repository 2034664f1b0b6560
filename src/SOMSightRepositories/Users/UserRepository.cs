using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories.Users;
using SOMSightModels.Users;
using SOMSightRepositories.Common;

namespace SOMSightRepositories.Users
{
    /// <summary>
    /// UserRepository: the users of NS_TblUser with their role (NameRol, UserRole) and tenant (TenantName, TenantSubdomain, ...)
    /// </summary>
    public class UserRepository : BaseRepository, IUserRepository
    {
        private const string SELECT = @"select u.Id, u.UserName, u.Email, u.Email as UserEmail, u.EmailConfirmed, u.TenantId, u.RoleId, r.Name as NameRol, r.Name as UserRole,
    u.CompanyName, u.ContactName, u.ContactLastName, u.PhoneNumber, u.Telephone, u.JobPosition, u.City, u.CountryId, u.StateId, u.CampaignId, u.IdIndustry_Id,
    u.NroDevices, u.NroOfEmployees, u.NumTrialRequerest, u.HasAssessmentBasic, u.HasAssessmentAdvanced, u.SAM360OrganisationId, u.SAM360UserId,
    u.HasDownloadedSAMLiveAgent, u.HasDownloadedSAM360Agent, u.Linkedin, u.Facebook, u.Instagram, u.Youtube, u.Twitter, u.Google,
    u.PersonalMail1, u.PersonalMail2, u.PersonalMail3, u.CreatedDate,
    t.Name as TenantName, trim(split_part(t.TenantSubdomain, '|', 1)) as TenantSubdomain, t.TenantContactEmail1 as TenantContactEmail, t.TenantContactTel1, t.ShowUpgradeOption
from NS_TblUser u
join NS_TblTenant t on t.Id = u.TenantId
left join NS_TblRole r on r.Id = u.RoleId ";

        public UserRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<string> GetUserNameByEmailAsync(string pEmail, Guid pTenantId)
        {
            return Connection.QueryFirstOrDefaultAsync<string>("select UserName from NS_TblUser where TenantId = @pTenantId and lower(Email) = lower(@pEmail)", new { pEmail = (pEmail ?? string.Empty).Trim(), pTenantId });
        }

        public Task<UserDTO> GetByUserNameAsync(string pUserName)
        {
            return Connection.QueryFirstOrDefaultAsync<UserDTO>(SELECT + "where u.UserName = @pUserName", new { pUserName });
        }

        public Task<UserDTO> GetByIdAsync(Guid pUserId)
        {
            return Connection.QueryFirstOrDefaultAsync<UserDTO>(SELECT + "where u.Id = @pUserId", new { pUserId });
        }

        public List<CompanyUserDTO> GetCompanies(FilterCompanyGridDTO pFilter, int pPage, int pPageSize)
        {
            const string _from = @"from NS_TblUser u join NS_TblTenant t on t.Id = u.TenantId join NS_TblRole r on r.Id = u.RoleId
where r.Name = 'Company' and (@AllTenant or u.TenantId = @SelectedTenantId) and (u.CompanyName ilike @pText or u.Email ilike @pText) ";
            var _args = new { pFilter.AllTenant, pFilter.SelectedTenantId, pText = "%" + pFilter.NameOrEmail + "%", pSkip = (pPage - 1) * pPageSize, pPageSize };
            var _companies = Connection.Query<CompanyUserDTO>(@"select u.Id, u.CompanyName, u.ContactName, u.Email, t.Name as TenantName,
    (select count(*) from NS_TblAssessmentSummary s where s.UserId = u.Id and s.ResponseEndDate is not null) as Assessments " + _from +
                "order by u.CompanyName, u.Email offset @pSkip limit @pPageSize", _args).ToList();
            var _total = Connection.ExecuteScalar<int>("select count(*) " + _from, _args);
            if (_total > 0)
                _companies.Add(new CompanyUserDTO { Total = _total });
            return _companies;
        }
    }
}

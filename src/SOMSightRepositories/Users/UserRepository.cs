using System;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories.Users;
using SOMSightModels;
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
    u.NroDevices, u.PlanStatus as Status, u.NroOfEmployees, u.NumTrialRequerest, u.HasAssessmentBasic, u.HasAssessmentAdvanced, u.SAM360OrganisationId, u.SAM360UserId,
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

        public async Task<UserDTO> GetByUserNameAsync(string pUserName)
        {
            return await WithPlanAsync(await Connection.QueryFirstOrDefaultAsync<UserDTO>(SELECT + "where u.UserName = @pUserName", new { pUserName }));
        }

        public async Task<UserDTO> GetByIdAsync(Guid pUserId)
        {
            return await WithPlanAsync(await Connection.QueryFirstOrDefaultAsync<UserDTO>(SELECT + "where u.Id = @pUserId", new { pUserId }));
        }

        public Task UpdateAsync(UserDTO pUser)
        {
            return Connection.ExecuteAsync(@"update NS_TblUser set CompanyName = @CompanyName, ContactName = @ContactName, ContactLastName = @ContactLastName, PhoneNumber = @PhoneNumber,
    Telephone = @Telephone, JobPosition = @JobPosition, City = @City, CountryId = @CountryId, StateId = @StateId, CampaignId = @CampaignId, IdIndustry_Id = @IdIndustry_Id,
    NroDevices = @NroDevices, NroOfEmployees = @NroOfEmployees, NumTrialRequerest = @NumTrialRequerest, Linkedin = @Linkedin, Facebook = @Facebook, Instagram = @Instagram,
    Youtube = @Youtube, Twitter = @Twitter, Google = @Google, PersonalMail1 = @PersonalMail1, PersonalMail2 = @PersonalMail2, PersonalMail3 = @PersonalMail3, UpdatedDate = now()
where Id = @Id", pUser);
        }

        public void SetFlag(Guid pUserId, string pFlag)
        {
            Connection.Execute("update NS_TblUser set " + pFlag + " = true where Id = @pUserId", new { pUserId });
        }

        public Task SetSAM360IdsAsync(Guid pUserId, int? pSAM360OrganisationId, int? pSAM360UserId)
        {
            return Connection.ExecuteAsync("update NS_TblUser set SAM360OrganisationId = @pSAM360OrganisationId, SAM360UserId = @pSAM360UserId where Id = @pUserId", new { pUserId, pSAM360OrganisationId, pSAM360UserId });
        }

        /// <summary>
        /// Fills the user's plan: its SOMSightPlanId, else the first plan of its tenant
        /// </summary>
        private async Task<UserDTO> WithPlanAsync(UserDTO pUser)
        {
            if (pUser != null)
                pUser.UserPlan = await Connection.QueryFirstOrDefaultAsync<SOMSightPlanDTO>(@"select p.Id, p.PlanName, p.DisplayOrder, p.MarkAsStar, p.IsHighestPlan from NS_TblUser u
join NS_TblSOMSightPlan p on p.TenantId = u.TenantId where u.Id = @Id order by coalesce(p.Id = u.SOMSightPlanId, false) desc, p.DisplayOrder, p.Id limit 1", new { pUser.Id });
            return pUser;
        }
    }
}

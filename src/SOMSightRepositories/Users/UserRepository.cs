/*
 * Reads and maintains user rows of NS_TblUser joined with their tenant and role, using Dapper on
 * the base repository's Connection. Single-user reads go through WithPlanAsync, which adds the
 * effective plan status, the plan and a price in follow-up queries on the same connection. The
 * admin grid pages with FILTER and counts with the same clause. Other methods exchange data with
 * the CRM lead shape, set flags and SAM360 ids, list companies, and clean or remove a user inside
 * one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories.Users;
using SOMSightModels.CRM;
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
        /// <summary>
        /// Every user comes with its tenant through an inner join. The role is a left join, so a
        /// user without a role still appears with a null NameRol. RemainingPromoDays counts whole
        /// days to PlanEndDate and never drops below 0: a plan ending in 5 days gives 5, and a past
        /// or null end date gives 0. TenantSubdomain is only the first pipe-separated entry,
        /// trimmed, so 'acme | acme-eu' gives 'acme'. The billing agreement code is the newest
        /// active agreement.
        /// </summary>
        private const string SELECT = @"select u.Id, u.UserName, u.Email, u.Email as UserEmail, u.EmailConfirmed, u.TenantId, u.RoleId, r.Name as NameRol, r.Name as UserRole,
    u.CompanyName, u.ContactName, u.ContactLastName, u.PhoneNumber, u.Telephone, u.JobPosition, u.City, u.CountryId, u.StateId, u.CampaignId, u.IdIndustry_Id,
    u.NroDevices, u.PlanStatus as Status, u.NroOfEmployees, u.NumTrialRequerest, u.HasAssessmentBasic, u.HasAssessmentAdvanced, u.SAM360OrganisationId, u.SAM360UserId,
    u.HasDownloadedSAMLiveAgent, u.HasDownloadedSAM360Agent, u.Linkedin, u.Facebook, u.Instagram, u.Youtube, u.Twitter, u.Google,
    u.PersonalMail1, u.PersonalMail2, u.PersonalMail3, u.CreatedDate, u.SOMSightPlanId, u.IsCorporate,
    exists (select 1 from NS_TblPromoCodes pc where pc.ActivatedById = u.Id and pc.EndPromoCodeDate > now()) as HasPromotionalCode,
    greatest(u.PlanEndDate::date - current_date, 0) as RemainingPromoDays,
    (select a.AgreementId from NS_TblPaypalBillingAgreement a where a.UserId = u.Id and a.State = 'Active' order by a.Id desc limit 1) as PaypalBillingAgreementCode,
    t.Name as TenantName, trim(split_part(t.TenantSubdomain, '|', 1)) as TenantSubdomain, t.TenantContactEmail1 as TenantContactEmail, t.TenantContactTel1, t.ShowUpgradeOption
from NS_TblUser u
join NS_TblTenant t on t.Id = u.TenantId
left join NS_TblRole r on r.Id = u.RoleId ";

        // the selected tenant unless AllTenant; texts contained, case-insensitive; registered between the dates
        // (both days included); Client: the company users only
        private const string FILTER = @"where (@AllTenant or u.TenantId = @SelectedTenantId) and u.Email ilike '%' || coalesce(@Email, '') || '%'
    and coalesce(u.CompanyName, '') ilike '%' || coalesce(@CompanyName, '') || '%' and coalesce(u.ContactName, '') ilike '%' || coalesce(@ContactName, '') || '%'
    and coalesce(u.ContactLastName, '') ilike '%' || coalesce(@ContactLastName, '') || '%' and u.CreatedDate >= coalesce(cast(@RegisterOnInit as date), '-infinity')
    and u.CreatedDate < coalesce(cast(@RegisterOnEnd as date) + 1, 'infinity') and (not @Client or r.Name = 'Company') and coalesce(u.CampaignId, 0) = coalesce(cast(@CampaignId as int), u.CampaignId, 0) ";

        // what the user did in the site: assessments, measures, trial requests
        private const string CLEAN = @"delete from NS_TblAssessmentSummary where UserId = @pUserId;
update NS_TblUser set HasAssessmentBasic = false, HasAssessmentAdvanced = false, SAM360OrganisationId = null, SAM360UserId = null,
    HasDownloadedSAMLiveAgent = false, HasDownloadedSAM360Agent = false, NumTrialRequerest = 0 where Id = @pUserId;";

        public UserRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<string> GetUserNameByEmailAsync(string pEmail, Guid pTenantId)
        {
            // A null email becomes an empty string before trimming. The match ignores case and is
            // limited to the tenant; the result is null when nothing matches.
            return Connection.QueryFirstOrDefaultAsync<string>("select UserName from NS_TblUser where TenantId = @pTenantId and lower(Email) = lower(@pEmail)", new { pEmail = (pEmail ?? string.Empty).Trim(), pTenantId });
        }

        public Task<UserDTO> GetByUserNameAsync(string pUserName)
        {
            // The query task is passed to WithPlanAsync unawaited; WithPlanAsync awaits it before
            // running its own queries.
            return WithPlanAsync(Connection.QueryFirstOrDefaultAsync<UserDTO>(SELECT + "where u.UserName = @pUserName", new { pUserName }));
        }

        public Task<UserDTO> GetByIdAsync(Guid pUserId)
        {
            return WithPlanAsync(Connection.QueryFirstOrDefaultAsync<UserDTO>(SELECT + "where u.Id = @pUserId", new { pUserId }));
        }

        /// <summary>
        /// The user's plan, its status (an active plan past its end date is expired) and the price the user chose,
        /// else the first price of the user's plan
        /// </summary>
        private async Task<UserDTO> WithPlanAsync(Task<UserDTO> pUser)
        {
            var _user = await pUser;
            if (_user == null)
                return null;
            // Runs two statements in one round trip. The first returns the stored status, with 1
            // turned into 2 once PlanEndDate has passed. The second returns one plan of the user's
            // tenant, with the user's SOMSightPlanId first. When that id is null, the comparison
            // coalesces to false, so the tenant's default plan wins, then the lowest DisplayOrder,
            // then the lowest Id.
            using (var _reader = await Connection.QueryMultipleAsync(@"select case when PlanStatus = 1 and PlanEndDate < now() then 2 else PlanStatus end from NS_TblUser where Id = @Id;
select p.Id, p.TenantId, p.PlanName, p.IsDefault, p.DisplayOrder, p.MarkAsStar, p.IsHighestPlan, p.Visible from NS_TblSOMSightPlan p join NS_TblUser u on u.TenantId = p.TenantId
where u.Id = @Id order by coalesce(p.Id = u.SOMSightPlanId, false) desc, p.IsDefault desc, p.DisplayOrder, p.Id limit 1", new { _user.Id }))
            {
                // Results must be read in the order the statements ran. The status row is
                // required, while the plan may be missing.
                _user.Status = (SOMSightModels.Shared.SOMSightPlanStatus)await _reader.ReadFirstAsync<int>();
                _user.UserPlan = await _reader.ReadFirstOrDefaultAsync<SOMSightModels.SOMSightPlanDTO>();
            }
            // AND binds before OR, so this picks the price row whose Id the user saved, or, when
            // the user saved none, any price of the chosen plan. Among several, the smallest
            // MinDevices wins, with rows lacking a range last, then the lowest PaymentTimeCycle
            // and Id. With no UserPlan and no saved price, the result is null.
            _user.FirstRangePriceByPlan = await Connection.QueryFirstOrDefaultAsync<SOMSightModels.Payment.RangePriceByPlanDTO>(@"select rp.Id, rp.SOMSightPlanId, rp.RangeId, rp.PaymentTimeCycle, rp.Value
from NS_TblRangePriceByPlan rp join NS_TblUser u on u.Id = @Id left join NS_TblDevicesByRange r on r.Id = rp.RangeId
where rp.Id = u.RangePriceByPlanId or u.RangePriceByPlanId is null and rp.SOMSightPlanId = @_planId order by r.MinDevices, rp.PaymentTimeCycle, rp.Id limit 1",
                new { _user.Id, _planId = _user.UserPlan?.Id });
            return _user;
        }

        public Task<IEnumerable<CRMLeadDTO>> GetCRMLeadsAsync()
        {
            // UserName is cast to uuid, so every user name must be uuid text or the query fails.
            // Country, state and campaign are translated to their CRM ids, and leads come oldest
            // first.
            return Connection.QueryAsync<CRMLeadDTO>(@"select u.UserName::uuid as Id, u.CompanyName, u.ContactName as FirstName, u.ContactLastName as LastName, u.Email,
    u.Telephone, u.JobPosition as JobTitle, u.City, u.NroOfEmployees as NumberOfEmployees, u.NroDevices as NumberOfPCs,
    coalesce(c.CRMId, @_empty) as CountryId, coalesce(s.CRMId, @_empty) as StateId, coalesce(cp.CRMCampaignId, @_empty) as CampaignId,
    u.Linkedin, u.Facebook, u.Instagram, u.Youtube, u.Twitter, u.Google, u.PersonalMail1, u.PersonalMail2, u.PersonalMail3
from NS_TblUser u left join NS_TblCountry c on c.Id = u.CountryId left join NS_TblStates s on s.Id = u.StateId left join NS_TblCampaign cp on cp.Id = u.CampaignId
order by u.CreatedDate", new { _empty = Guid.Empty });
        }

        public Task UpdateFromCRMLeadAsync(CRMLeadDTO pLead)
        {
            // The user is found by UserName, matched against the lead Id as text. Each null lead
            // field keeps the stored value, so a lead can overwrite these columns but never blank
            // them.
            return Connection.ExecuteAsync(@"update NS_TblUser set CompanyName = coalesce(@CompanyName, CompanyName), ContactName = coalesce(@FirstName, ContactName),
    ContactLastName = coalesce(@LastName, ContactLastName), Telephone = coalesce(@Telephone, Telephone), JobPosition = coalesce(@JobTitle, JobPosition),
    City = coalesce(@City, City), UpdatedDate = now() where UserName = @_userName",
                new { _userName = pLead.Id.ToString(), pLead.CompanyName, pLead.FirstName, pLead.LastName, pLead.Telephone, pLead.JobTitle, pLead.City });
        }

        public Task SetFlagAsync(Guid pUserId, string pFlag)
        {
            // pFlag is spliced into the statement as a column name, so it must name a boolean
            // column of NS_TblUser.
            return Connection.ExecuteAsync("update NS_TblUser set " + pFlag + " = true where Id = @pUserId", new { pUserId });
        }
    
        public Task<IEnumerable<UserDTO>> GetAllAsync()
        {
            // Every user, unfiltered and unsorted, without the plan data that WithPlanAsync adds.
            return Connection.QueryAsync<UserDTO>(SELECT);
        }

        public Task<IEnumerable<UserDTO>> GetAllAsync(FilterUserGridDTO pFilter, int pPage, int pPageSize)
        {
            // pPage is 1-based, so page 2 with 25 per page gives limit 25 offset 25. Newest
            // registrations come first.
            return Connection.QueryAsync<UserDTO>(SELECT + FILTER + "order by u.CreatedDate desc limit " + pPageSize + " offset " + (pPage - 1) * pPageSize, pFilter);
        }

        public Task<int> CountAsync(FilterUserGridDTO pFilter)
        {
            // Joins only the role, which FILTER needs for Client. With no CampaignId, both sides
            // of the campaign test equal the user's own value, so the test always holds. With a
            // CampaignId, users without a campaign count as 0. For the end date D, the test is
            // CreatedDate < D + 1, so the whole of day D is included.
            return Connection.ExecuteScalarAsync<int>("select count(*) from NS_TblUser u left join NS_TblRole r on r.Id = u.RoleId " + FILTER, pFilter);
        }

        public Task UpdateAsync(UserDTO pUser)
        {
            // Email, SOMSightPlanId and the role keep their stored values when the DTO gives null,
            // and EmailConfirmed can be turned on here but never off. UserRoleId is matched
            // against a role Name, and an unknown name keeps the current RoleId.
            return Connection.ExecuteAsync(@"update NS_TblUser set CompanyName = @CompanyName, ContactName = @ContactName, ContactLastName = @ContactLastName, Email = coalesce(@Email, Email),
    PhoneNumber = @PhoneNumber, Telephone = @Telephone, JobPosition = @JobPosition, City = @City, CountryId = @CountryId, StateId = @StateId, CampaignId = @CampaignId,
    IdIndustry_Id = @IdIndustry_Id, NroDevices = @NroDevices, NroOfEmployees = @NroOfEmployees, NumTrialRequerest = @NumTrialRequerest, Linkedin = @Linkedin, Facebook = @Facebook,
    Instagram = @Instagram, Youtube = @Youtube, Twitter = @Twitter, Google = @Google, PersonalMail1 = @PersonalMail1, PersonalMail2 = @PersonalMail2, PersonalMail3 = @PersonalMail3,
    IsCorporate = @IsCorporate, EmailConfirmed = EmailConfirmed or @EmailConfirmed, SOMSightPlanId = coalesce(@SOMSightPlanId, SOMSightPlanId),
    RoleId = coalesce((select Id from NS_TblRole where Name = @UserRoleId), RoleId), UpdatedDate = now()
where Id = @Id", pUser);
        }

        public void Clean(Guid pUserId)
        {
            // Resets what the user did on the site but keeps the account.
            Execute(CLEAN, pUserId);
        }

        public void Remove(Guid pUserId)
        {
            // The CLEAN steps run first and the user row is deleted last, all in the same
            // transaction.
            Execute(CLEAN + "delete from NS_TblUser where Id = @pUserId;", pUserId);
        }

        private void Execute(string pSql, Guid pUserId)
        {
            // Opens the connection only when it is not already open, because BeginTransaction
            // needs an open connection.
            if (Connection.State != ConnectionState.Open)
                Connection.Open();
            using (var _transaction = Connection.BeginTransaction())
            {
                // All statements in pSql run as one command inside the transaction. If one fails,
                // Commit is not reached and disposing the transaction rolls them all back.
                Connection.Execute(pSql, new { pUserId }, _transaction);
                _transaction.Commit();
            }
        }

        public Task SetSAM360IdsAsync(Guid pUserId, int? pSAM360OrganisationId, int? pSAM360UserId)
        {
            // Null arguments clear the stored ids.
            return Connection.ExecuteAsync("update NS_TblUser set SAM360OrganisationId = @pSAM360OrganisationId, SAM360UserId = @pSAM360UserId where Id = @pUserId", new { pUserId, pSAM360OrganisationId, pSAM360UserId });
        }

        public List<CompanyUserDTO> GetCompanies(FilterCompanyGridDTO pFilter, int pPage, int pPageSize)
        {
            // Shared by the page and the count, so both see the same companies: users whose role
            // is Company, in the selected tenant unless AllTenant, whose company name or email
            // contains the text.
            const string _from = @"from NS_TblUser u join NS_TblTenant t on t.Id = u.TenantId join NS_TblRole r on r.Id = u.RoleId
where r.Name = 'Company' and (@AllTenant or u.TenantId = @SelectedTenantId) and (u.CompanyName ilike @pText or u.Email ilike @pText) ";
            // A null NameOrEmail gives the pattern '%%', which matches everything. Paging is
            // 1-based, so page 3 with 10 per page skips 20.
            var _args = new { pFilter.AllTenant, pFilter.SelectedTenantId, pText = "%" + pFilter.NameOrEmail + "%", pSkip = (pPage - 1) * pPageSize, pPageSize };
            // Assessments counts only the summaries that have a ResponseEndDate.
            var _companies = Connection.Query<CompanyUserDTO>(@"select u.Id, u.CompanyName, u.ContactName, u.Email, t.Name as TenantName,
    (select count(*) from NS_TblAssessmentSummary s where s.UserId = u.Id and s.ResponseEndDate is not null) as Assessments " + _from +
                "order by u.CompanyName, u.Email offset @pSkip limit @pPageSize", _args).ToList();
            var _total = Connection.ExecuteScalar<int>("select count(*) " + _from, _args);
            // When anything matches, one extra element holding only Total, the count over all
            // pages, is appended after the page's companies. With no match, the list is empty.
            if (_total > 0)
                _companies.Add(new CompanyUserDTO { Total = _total });
            return _companies;
        }
    }
}

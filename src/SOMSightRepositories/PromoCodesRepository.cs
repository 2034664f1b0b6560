/*
 * Reads, pages, counts, creates, switches on or off and hands out promotional codes, using SQL run
 * through Dapper on the connection BaseRepository provides. Every read goes through one private
 * QueryAsync, which joins each code to its plan and to the user who activated it, and splits each
 * row into a code and its plan. The listing and its count share one filter text, so a page and the
 * total always agree. AssignAsync is the only method that writes to two tables, and it does so in
 * one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightModels.PromoCodes;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// PromoCodesRepository: promotional codes (NS_TblPromoCodes) with their plan and the user who activated them
    /// </summary>
    public class PromoCodesRepository : BaseRepository, IPromoCodesRepository
    {
        /// <summary>
        /// The second "Id" column (p.Id) is where Dapper's default split starts the plan object, so
        /// plan columns must stay after it and code columns before it. RemainingDays rounds up
        /// partial days and never goes below 0: an end 36 hours away gives ceil(1.5) = 2, and a
        /// past end gives 0. An unactivated code has no end date, and PostgreSQL's greatest ignores
        /// the null, so it also gets 0.
        /// </summary>
        private const string SELECT = @"select c.Id, c.TenantId, c.Code, c.PromoDays, c.PlanId, c.Status, c.ActivatedById, c.ActivatedDate, c.EndPromoCodeDate, c.CreatedDate, c.CreatedById,
    u.CompanyName as ActivatedBy, u.Email as ActivatedByEmail, greatest(0, ceil(extract(epoch from c.EndPromoCodeDate - now()) / 86400))::int as RemainingDays,
    p.Id, p.TenantId, p.PlanName, p.DisplayOrder, p.MarkAsStar, p.IsHighestPlan
from NS_TblPromoCodes c
left join NS_TblSOMSightPlan p on p.Id = c.PlanId
left join NS_TblUser u on u.Id = c.ActivatedById ";
        /// <summary>
        /// Each filter is skipped when its parameter is null, and the text filters match any
        /// substring regardless of case. The casts give PostgreSQL a type for parameters that
        /// arrive as null.
        /// </summary>
        private const string WHERE = @"where c.TenantId = @SelectedTenantId and (cast(@Code as text) is null or c.Code ilike '%' || @Code || '%')
    and (cast(@AssignedToMail as text) is null or u.Email ilike '%' || @AssignedToMail || '%') and (cast(@PlanId as int) is null or c.PlanId = @PlanId) ";

        public PromoCodesRepository(DbContext pContext) : base(pContext)
        {
        }

        private async Task<IEnumerable<PromoCodesDTO>> QueryAsync(string pSql, object pParameters)
        {
            // Dapper calls the lambda once per row, attaching the plan part of the row to its
            // code.
            return await Connection.QueryAsync<PromoCodesDTO, SOMSightPlanDTO, PromoCodesDTO>(pSql, (c, p) => { c.Plan = p; return c; }, pParameters);
        }

        public async Task<PromoCodesDTO> GetByCodeAsync(string pCode, Guid pTenantId)
        {
            // The match is exact but ignores case, and leading or trailing spaces in the input are
            // ignored. A null code is searched as an empty string, and the method returns null
            // when nothing matches.
            return (await QueryAsync(SELECT + "where upper(c.Code) = upper(@pCode) and c.TenantId = @pTenantId", new { pCode = (pCode ?? string.Empty).Trim(), pTenantId })).FirstOrDefault();
        }

        public async Task<PromoCodesDTO> GetByIdAsync(long pId)
        {
            return (await QueryAsync(SELECT + "where c.Id = @pId", new { pId })).FirstOrDefault();
        }

        public Task<IEnumerable<PromoCodesDTO>> GetAllAsync(FilterPromoCodesDTO pFilter, int pPage, int pPageSize)
        {
            // The filter's own properties (SelectedTenantId, Code, AssignedToMail, PlanId) become
            // the parameters that WHERE names.
            var _parameters = new DynamicParameters(pFilter);
            // Pages start at 1: page 3 with size 20 skips 40 rows.
            _parameters.AddDynamicParams(new { Skip = (pPage - 1) * pPageSize, Take = pPageSize });
            // Id breaks ties between codes created at the same moment, so rows do not move between
            // pages.
            return QueryAsync(SELECT + WHERE + "order by c.CreatedDate desc, c.Id desc offset @Skip limit @Take", _parameters);
        }

        public Task<int> CountAsync(FilterPromoCodesDTO pFilter)
        {
            // Only the user join is needed, because WHERE reads u.Email and filters the plan
            // through c.PlanId.
            return Connection.ExecuteScalarAsync<int>("select count(*) from NS_TblPromoCodes c left join NS_TblUser u on u.Id = c.ActivatedById " + WHERE, pFilter);
        }

        public Task InsertAsync(IEnumerable<PromoCodesDTO> pCodes)
        {
            // Dapper runs the insert once for each code in the list. New codes always start
            // active, and their activation columns stay empty until AssignAsync fills them.
            return Connection.ExecuteAsync("insert into NS_TblPromoCodes (TenantId, Code, PromoDays, PlanId, Status, CreatedById) values (@TenantId, @Code, @PromoDays, @PlanId, true, @CreatedById)", pCodes);
        }

        public Task UpdateStatusAsync(long pId, bool pStatus)
        {
            return Connection.ExecuteAsync("update NS_TblPromoCodes set Status = @pStatus where Id = @pId", new { pId, pStatus });
        }

        /// <summary>
        /// Gives the code to the user once: the user gets the code's plan, active for its days
        /// </summary>
        public async Task<bool> AssignAsync(long pId, Guid pUserId)
        {
            // BeginTransaction needs an open connection.
            if (Connection.State != System.Data.ConnectionState.Open)
                Connection.Open();
            using (var _transaction = Connection.BeginTransaction())
            {
                // The guard and the claim are one statement. The update matches only an active,
                // unused code, and it returns that code's PromoDays. A used, inactive or unknown
                // code matches no row and yields null.
                var _days = await Connection.ExecuteScalarAsync<int?>(@"update NS_TblPromoCodes set ActivatedById = @pUserId, ActivatedDate = now(), EndPromoCodeDate = now() + make_interval(days => PromoDays)
where Id = @pId and ActivatedById is null and Status returning PromoDays", new { pId, pUserId }, _transaction);
                // Leaving without Commit disposes the transaction, so nothing is written.
                if (_days == null)
                    return false;
                // The plan comes from the code row just claimed. The new end date extends from
                // whichever is later, now or the current end: an end 10 days ahead plus 30 promo
                // days gives 40 days from now, while an expired or null end gives now plus 30.
                await Connection.ExecuteAsync(@"update NS_TblUser set SOMSightPlanId = (select PlanId from NS_TblPromoCodes where Id = @pId), PlanStatus = 1,
    PlanEndDate = greatest(now(), coalesce(PlanEndDate, now())) + make_interval(days => @_days) where Id = @pUserId", new { pId, pUserId, _days }, _transaction);
                // Both updates take effect together. An exception before this line disposes the
                // transaction, leaving the code unclaimed and the user unchanged.
                _transaction.Commit();
                return true;
            }
        }
    }
}

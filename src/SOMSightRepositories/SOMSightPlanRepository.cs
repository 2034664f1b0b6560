/*
 * Lists, pages, counts, creates and edits a tenant's plans, and reorders them and sets their star
 * and highest-plan flags. Paged reads and counts share WHERE. GetDefinitions joins each visible
 * plan to its price for one device range and payment cycle.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightModels.Payment;
using SOMSightModels.Shared;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// SOMSightPlanRepository: the plans of a tenant (NS_TblSOMSightPlan)
    /// </summary>
    public class SOMSightPlanRepository : BaseRepository, ISOMSightPlanRepository
    {
        /// <summary>
        /// The shared column list is used for list and single-plan reads.
        /// </summary>
        private const string SELECT = "select Id, TenantId, PlanName, IsDefault, DisplayOrder, MarkAsStar, IsHighestPlan, Visible from NS_TblSOMSightPlan ";
        /// <summary>
        /// AllTenant true drops the tenant filter. A null PlanName skips the case-insensitive
        /// substring match.
        /// </summary>
        private const string WHERE = "where (@AllTenant or TenantId = @SelectedTenantId) and (@PlanName is null or PlanName ilike '%' || @PlanName || '%') ";

        public SOMSightPlanRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<SOMSightPlanDTO>> GetAllAsync(FilterSOMSightPlanDTO pFilter, int pPage, int pPageSize)
        {
            // Pages start at 1: page 2 of 10 skips 10. Id keeps plans with equal DisplayOrder
            // stable.
            return Connection.QueryAsync<SOMSightPlanDTO>(SELECT + WHERE + "order by DisplayOrder, Id offset @Skip limit @Take",
                new { pFilter.AllTenant, pFilter.SelectedTenantId, pFilter.PlanName, Skip = (pPage - 1) * pPageSize, Take = pPageSize });
        }

        public Task<IEnumerable<SOMSightPlanDTO>> GetAllByTenantIdAsync(Guid pTenantId)
        {
            // Includes hidden plans, unlike GetDefinitions.
            return Connection.QueryAsync<SOMSightPlanDTO>(SELECT + "where TenantId = @pTenantId order by DisplayOrder, Id", new { pTenantId });
        }

        public Task<int> CountAsync(FilterSOMSightPlanDTO pFilter)
        {
            // The filter is bound by its property names, the same AllTenant, SelectedTenantId and
            // PlanName that GetAllAsync passes.
            return Connection.ExecuteScalarAsync<int>("select count(*) from NS_TblSOMSightPlan " + WHERE, pFilter);
        }

        public Task<SOMSightPlanDTO> GetByIdAsync(int pId)
        {
            // Returns null when the id does not exist.
            return Connection.QueryFirstOrDefaultAsync<SOMSightPlanDTO>(SELECT + "where Id = @pId", new { pId });
        }

        public Task InsertAsync(SOMSightPlanDTO pPlan)
        {
            // The new plan's Id is not returned.
            return Connection.ExecuteAsync(@"insert into NS_TblSOMSightPlan (TenantId, PlanName, IsDefault, DisplayOrder, MarkAsStar, IsHighestPlan, Visible)
values (@TenantId, @PlanName, @IsDefault, @DisplayOrder, @MarkAsStar, @IsHighestPlan, @Visible)", pPlan);
        }

        public Task UpdateAsync(SOMSightPlanDTO pPlan)
        {
            // TenantId is not changed by an update.
            return Connection.ExecuteAsync(@"update NS_TblSOMSightPlan set PlanName = @PlanName, IsDefault = @IsDefault, DisplayOrder = @DisplayOrder,
MarkAsStar = @MarkAsStar, IsHighestPlan = @IsHighestPlan, Visible = @Visible where Id = @Id", pPlan);
        }

        public Task UpdateOrderAsync(IEnumerable<SOMSightPlanDTO> pPlans)
        {
            // Dapper runs one update per plan, changing only DisplayOrder, matched by Id alone.
            return Connection.ExecuteAsync("update NS_TblSOMSightPlan set DisplayOrder = @DisplayOrder where Id = @Id", pPlans);
        }

        public IEnumerable<SOMSightPlanDefinitionDTO> GetDefinitions(Guid pTenantId, PaymentTimeCycle pPaymentTimeCycle, int pRangeId)
        {
            // Only visible plans of the tenant are listed. The range and cycle are echoed back as
            // columns, and a plan with no price for them gets 0.
            return Connection.Query<SOMSightPlanDefinitionDTO>(@"select p.Id as PlanId, p.PlanName, p.MarkAsStar, p.IsHighestPlan, p.DisplayOrder,
    @pRangeId as RangeId, @pCycle as PaymentTimeCycle, coalesce(rp.Value, 0) as Price
from NS_TblSOMSightPlan p
left join NS_TblRangePriceByPlan rp on rp.SOMSightPlanId = p.Id and rp.RangeId = @pRangeId and rp.PaymentTimeCycle = @pCycle
where p.TenantId = @pTenantId and p.Visible order by p.DisplayOrder, p.Id", new { pTenantId, pCycle = (int)pPaymentTimeCycle, pRangeId });
        }

        public Task UpdateFlagsAsync(IEnumerable<SOMSightPlanDTO> pPlans, Guid pTenantId)
        {
            // Each plan is paired with pTenantId, so plans of other tenants are left untouched.
            return Connection.ExecuteAsync("update NS_TblSOMSightPlan set MarkAsStar = @MarkAsStar, IsHighestPlan = @IsHighestPlan where Id = @Id and TenantId = @pTenantId", pPlans.Select(x => new { x.MarkAsStar, x.IsHighestPlan, x.Id, pTenantId }));
        }
    }
}

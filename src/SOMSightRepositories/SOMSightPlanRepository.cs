using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// SOMSightPlanRepository: NS_TblSOMSightPlan
    /// </summary>
    public class SOMSightPlanRepository : BaseRepository, ISOMSightPlanRepository
    {
        public SOMSightPlanRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<SOMSightPlanDTO>> GetAllByTenantIdAsync(Guid pTenantId)
        {
            return Connection.QueryAsync<SOMSightPlanDTO>("select Id, PlanName, DisplayOrder, MarkAsStar, IsHighestPlan from NS_TblSOMSightPlan where TenantId = @pTenantId order by DisplayOrder, Id", new { pTenantId });
        }

        public Task UpdateFlagsAsync(IEnumerable<SOMSightPlanDTO> pPlans, Guid pTenantId)
        {
            return Connection.ExecuteAsync("update NS_TblSOMSightPlan set MarkAsStar = @MarkAsStar, IsHighestPlan = @IsHighestPlan where Id = @Id and TenantId = @pTenantId", pPlans.Select(x => new { x.MarkAsStar, x.IsHighestPlan, x.Id, pTenantId }));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// SOMSightPlanRepository: the plans of a tenant (NS_TblSOMSightPlan)
    /// </summary>
    public class SOMSightPlanRepository : BaseRepository, ISOMSightPlanRepository
    {
        private const string SELECT = "select Id, TenantId, PlanName, IsDefault, DisplayOrder, MarkAsStar, IsHighestPlan, Visible from NS_TblSOMSightPlan ";

        public SOMSightPlanRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<SOMSightPlanDTO>> GetAllByTenantIdAsync(Guid pTenantId)
        {
            return Connection.QueryAsync<SOMSightPlanDTO>(SELECT + "where TenantId = @pTenantId order by DisplayOrder, Id", new { pTenantId });
        }
    }
}

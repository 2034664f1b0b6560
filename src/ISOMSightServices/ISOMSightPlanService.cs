/*
 * Manages subscription plans at service level: inserts, single and bulk updates, per-tenant and
 * paged reads with a total, reads by id, prices per range, and reordering.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightServices
{
    public interface ISOMSightPlanService
    {
        Task InsertSOMSightPlanAsync(SOMSightPlanDTO pPlan);

        /// <summary>
        /// Saves prices by range in bulk, like the repository's SavePricesAsync.
        /// </summary>
        Task SavePricesByRange(IEnumerable<SOMSightPlanPricesByRangeDTO> pPrices);

        Task UpdateSingleSOMSightPlanAsync(SOMSightPlanDTO pPlan);

        /// <summary>
        /// Bulk update scoped to a tenant, with a pSource string passed alongside.
        /// </summary>
        Task UpdateSOMSightPlanAsync(List<SOMSightPlanDTO> pPlans, Guid pTenantId, string pSource);

        Task<IEnumerable<SOMSightPlanDTO>> GetAllSOMSightPlanByTenantIdAsync(FilterSOMSightPlanDTO pFilter, int pPage, int pPageSize);

        Task<IEnumerable<SOMSightPlanDTO>> GetAllSOMSightPlanByTenantIdAsync(Guid pTenantId);

        Task<IEnumerable<SOMSightPlanPricesByRangeDTO>> GetPricesByRange(Guid pTenantId, int pPlanId);

        Task<int> GetTotalPlansByTenantAsync(FilterSOMSightPlanDTO pFilter);

        Task<SOMSightPlanDTO> GetSOMSightPlanById(int pId);

        /// <summary>
        /// Returns a string result after reordering.
        /// </summary>
        Task<string> UpdateOrderSOMSightPlanAsync(IEnumerable<SOMSightPlanDTO> pPlans);
    }
}

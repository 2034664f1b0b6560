/*
 * Defines subscription plan storage. It covers filtered paging with a count, per-tenant lists, and
 * writes for single plans, order and flags. It also builds plan definitions for a tenant, payment
 * cycle and range.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.Payment;
using SOMSightModels.Shared;

namespace ISOMSightRepositories
{
    public interface ISOMSightPlanRepository
    {
        Task<IEnumerable<SOMSightPlanDTO>> GetAllAsync(FilterSOMSightPlanDTO pFilter, int pPage, int pPageSize);
        Task<IEnumerable<SOMSightPlanDTO>> GetAllByTenantIdAsync(Guid pTenantId);
        Task<int> CountAsync(FilterSOMSightPlanDTO pFilter);
        Task<SOMSightPlanDTO> GetByIdAsync(int pId);
        Task InsertAsync(SOMSightPlanDTO pPlan);
        Task UpdateAsync(SOMSightPlanDTO pPlan);
        /// <summary>
        /// Takes a set of plans, so new orders are saved together.
        /// </summary>
        Task UpdateOrderAsync(IEnumerable<SOMSightPlanDTO> pPlans);
        /// <summary>
        /// The only synchronous member; it combines tenant, payment cycle and range into
        /// definitions.
        /// </summary>
        IEnumerable<SOMSightPlanDefinitionDTO> GetDefinitions(Guid pTenantId, PaymentTimeCycle pPaymentTimeCycle, int pRangeId);
        /// <summary>
        /// Applies flags from the given plans, scoped to one tenant.
        /// </summary>
        Task UpdateFlagsAsync(IEnumerable<SOMSightPlanDTO> pPlans, Guid pTenantId);
    }
}

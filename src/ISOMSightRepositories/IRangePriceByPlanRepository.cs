/*
 * Defines price-by-plan storage: single price rows by plan, payment cycle and range, per-tenant
 * price grids per plan, bulk saves, and a stored PayPal plan id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.Payment;
using SOMSightModels.Shared;

namespace ISOMSightRepositories
{
    public interface IRangePriceByPlanRepository
    {
        /// <summary>
        /// Synchronous; it needs all three keys to pick one row.
        /// </summary>
        RangePriceByPlanDTO Get(int pSOMSightPlanId, PaymentTimeCycle pPaymentTimeCycle, int pRangeId);
        Task<IEnumerable<SOMSightPlanPricesByRangeDTO>> GetPricesByRangeAsync(Guid pTenantId, int pPlanId);
        Task SavePricesAsync(IEnumerable<SOMSightPlanPricesByRangeDTO> pPrices);
        /// <summary>
        /// Stores the PayPal plan id against the row's integer id.
        /// </summary>
        void SetPaypalPlanId(int pId, string pPaypalPlanId);
    }
}

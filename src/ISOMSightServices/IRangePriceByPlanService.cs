/*
 * Returns prices for a plan, payment cycle and range, either as a bare decimal or as the full row.
 */
using System;
using System.Threading.Tasks;
using SOMSightModels.Payment;
using SOMSightModels.Shared;

namespace ISOMSightServices
{
    public interface IRangePriceByPlanService
    {
        /// <summary>
        /// Synchronous, and returns only the amount.
        /// </summary>
        decimal GetPriceByPlanAndRangeAndPaymentTimeCycle(int pSOMSightPlanId, PaymentTimeCycle pPaymentTimeCycle, int pPlanRange);

        Task<RangePriceByPlanDTO> GetRangePricePlanAsync(int pSOMSightPlanId, PaymentTimeCycle pPaymentTimeCycle, int pRangeId);
    }
}

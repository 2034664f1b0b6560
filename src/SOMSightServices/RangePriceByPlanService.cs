/*
 * Reads a plan's price for a payment cycle and range from the range-price repository. It returns
 * either a bare decimal that falls back to zero or the whole record wrapped in a completed task.
 * Both methods make the same synchronous repository lookup, and neither caches nor writes.
 */
using System;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using SOMSightModels.Payment;
using SOMSightModels.Shared;

namespace SOMSightServices
{
    public class RangePriceByPlanService : IRangePriceByPlanService
    {
        private readonly IRangePriceByPlanRepository rangePriceByPlanRepository;

        public RangePriceByPlanService(IRangePriceByPlanRepository pRangePriceByPlanRepository)
        {
            rangePriceByPlanRepository = pRangePriceByPlanRepository;
        }

        /// <summary>
        /// The plan's price for the range and cycle; 0 when none is set
        /// </summary>
        public decimal GetPriceByPlanAndRangeAndPaymentTimeCycle(int pSOMSightPlanId, PaymentTimeCycle pPaymentTimeCycle, int pPlanRange)
        {
            // When the repository finds no record, the null-conditional makes the whole expression
            // null and ?? turns it into 0, so a caller can't tell an unset price from a price of
            // 0.
            return rangePriceByPlanRepository.Get(pSOMSightPlanId, pPaymentTimeCycle, pPlanRange)?.Value ?? 0;
        }

        public Task<RangePriceByPlanDTO> GetRangePricePlanAsync(int pSOMSightPlanId, PaymentTimeCycle pPaymentTimeCycle, int pRangeId)
        {
            // The lookup runs synchronously on the calling thread, and Task.FromResult only wraps
            // the finished result, which can be null when nothing matches.
            return Task.FromResult(rangePriceByPlanRepository.Get(pSOMSightPlanId, pPaymentTimeCycle, pRangeId));
        }
    }
}

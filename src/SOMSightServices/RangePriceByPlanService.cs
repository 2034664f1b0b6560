using System;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels.Payment;
using SOMSightModels.Shared;

namespace SOMSightServices
{
    /// <summary>
    /// RangePriceByPlanService
    /// </summary>
    public class RangePriceByPlanService : IRangePriceByPlanService
    {
        public decimal GetPriceByPlanAndRangeAndPaymentTimeCycle(int pSOMSightPlanId, PaymentTimeCycle pPaymentTimeCycle, int pPlanRange)
        {
            throw new NotImplementedException();
        }

        public Task<RangePriceByPlanDTO> GetRangePricePlanAsync(int pSOMSightPlanId, PaymentTimeCycle pPaymentTimeCycle, int pRangeId)
        {
            throw new NotImplementedException();
        }
    }
}

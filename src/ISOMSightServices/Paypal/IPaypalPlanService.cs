using System;
using SOMSightModels.Payment;

namespace ISOMSightServices.Paypal
{
    /// <summary>
    /// IPaypalPlanService
    /// </summary>
    public interface IPaypalPlanService
    {
        void CreatePaypalBillingPlan(PaypalPlanDTO pPlan);
    }
}

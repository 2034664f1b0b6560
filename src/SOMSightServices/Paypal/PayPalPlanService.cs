using System;
using ISOMSightServices.Paypal;
using SOMSightModels.Payment;

namespace SOMSightServices.Paypal
{
    /// <summary>
    /// PayPalPlanService
    /// </summary>
    public class PayPalPlanService : IPaypalPlanService
    {
        public void CreatePaypalBillingPlan(PaypalPlanDTO pPlan)
        {
            throw new NotImplementedException();
        }
    }
}

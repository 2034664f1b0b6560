/*
 * Declares one synchronous call that takes a PaypalPlanDTO and returns nothing.
 */
using System;
using SOMSightModels.Payment;

namespace ISOMSightServices.Paypal
{
    public interface IPaypalPlanService
    {
        void CreatePaypalBillingPlan(PaypalPlanDTO pPlan);
    }
}

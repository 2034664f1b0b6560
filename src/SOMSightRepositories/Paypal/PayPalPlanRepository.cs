using System;
using ISOMSightRepositories.Paypal;

namespace SOMSightRepositories.Paypal
{
    /// <summary>
    /// PayPalPlanRepository
    /// </summary>
    public class PayPalPlanRepository : IPayPalPlanRepository
    {

    }
}

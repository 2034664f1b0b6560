using System;

namespace ISOMSightRepositories.Paypal
{
    /// <summary>
    /// IPayPalPlanRepository
    /// </summary>
    public interface IPayPalPlanRepository
    {

    }
}

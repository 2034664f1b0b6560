using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// PaypalBillingPlanType
    /// </summary>
    public enum PaypalBillingPlanType
    {
        INFINITE
    }
}

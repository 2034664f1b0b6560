/*
 * Only INFINITE, valued 0, so an unset field already holds it.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum PaypalBillingPlanType
    {
        INFINITE
    }
}

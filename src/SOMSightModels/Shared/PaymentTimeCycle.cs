/*
 * Payment cycles valued 1 for Monthly and 12 for Yearly, not consecutive.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum PaymentTimeCycle
    {
        Monthly = 1,
        Yearly = 12
    }
}

using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// PaymentTimeCycle
    /// </summary>
    public enum PaymentTimeCycle
    {
        Monthly = 1,
        Yearly = 12
    }
}

using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// PaypalAutoBillAmount
    /// </summary>
    public enum PaypalAutoBillAmount
    {
        YES
    }
}

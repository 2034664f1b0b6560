using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// PaypalInitialFailAmountAction
    /// </summary>
    public enum PaypalInitialFailAmountAction
    {
        CONTINUE
    }
}

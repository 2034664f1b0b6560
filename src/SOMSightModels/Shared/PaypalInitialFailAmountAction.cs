/*
 * Only CONTINUE, which as value 0 is also the default.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum PaypalInitialFailAmountAction
    {
        CONTINUE
    }
}

/*
 * Frequencies DAY through YEAR, implicitly numbered 0 to 3 in order.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum PaypalPaymentDefinitionFrequency
    {
        DAY,
        WEEK,
        MONTH,
        YEAR
    }
}

using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// PaypalPaymentDefinitionFrequency
    /// </summary>
    public enum PaypalPaymentDefinitionFrequency
    {
        DAY,
        WEEK,
        MONTH,
        YEAR
    }
}

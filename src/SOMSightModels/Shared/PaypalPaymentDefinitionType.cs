using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// PaypalPaymentDefinitionType
    /// </summary>
    public enum PaypalPaymentDefinitionType
    {
        Regular,
        Trial
    }
}

/*
 * Regular is 0 and so the default; Trial is 1.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum PaypalPaymentDefinitionType
    {
        Regular,
        Trial
    }
}

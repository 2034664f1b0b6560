/*
 * A single member, YES, valued 0, so every default equals YES.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum PaypalAutoBillAmount
    {
        YES
    }
}

/*
 * Visibility choices NotApplicable 0, which is the default, and Show 1.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum RealLifeModuleVisibilityMode
    {
        NotApplicable = 0,
        Show = 1
    }
}

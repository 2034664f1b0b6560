using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// RealLifeModuleVisibilityMode
    /// </summary>
    public enum RealLifeModuleVisibilityMode
    {
        NotApplicable = 0,
        Show = 1
    }
}

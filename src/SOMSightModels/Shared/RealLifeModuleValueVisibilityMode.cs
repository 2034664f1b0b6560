using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// RealLifeModuleValueVisibilityMode
    /// </summary>
    public enum RealLifeModuleValueVisibilityMode
    {
        NotVisible = 0,
        Visible = 1
    }
}

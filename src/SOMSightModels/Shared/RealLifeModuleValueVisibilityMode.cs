/*
 * Two states, NotVisible 0 and Visible 1; the default is NotVisible.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum RealLifeModuleValueVisibilityMode
    {
        NotVisible = 0,
        Visible = 1
    }
}

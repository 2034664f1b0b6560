/*
 * Visibility states 0 to 3, adding Disabled and NotApplicable to NotVisible and Visible.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum SystemModuleValueVisibilityMode
    {
        NotVisible = 0,
        Visible = 1,
        Disabled = 2,
        NotApplicable = 3
    }
}

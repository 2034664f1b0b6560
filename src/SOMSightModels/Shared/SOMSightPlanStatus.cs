using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// SOMSightPlanStatus
    /// </summary>
    public enum SOMSightPlanStatus
    {
        Basic = 0,
        Active = 1,
        EXPIRED = 2
    }
}

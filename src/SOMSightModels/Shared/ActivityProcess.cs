using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// ActivityProcess
    /// </summary>
    public enum ActivityProcess
    {
        Deactivated_User = 1,
        Assessment_Basic = 6
    }
}

using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// ModularityConstraintTypes
    /// </summary>
    public enum ModularityConstraintTypes
    {
        Available = 0,
        Allowed = 1,
        NonAllowed = 2
    }
}

using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// AssessmentTypeId
    /// </summary>
    public enum AssessmentTypeId
    {
        BeaconOfPerformance = 1,
        CrystalOfInnovation = 2,
        EyeOfTeam = 3
    }
}

/*
 * Three assessment types numbered 1 to 3; 0 matches none.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum AssessmentTypeId
    {
        BeaconOfPerformance = 1,
        CrystalOfInnovation = 2,
        EyeOfTeam = 3
    }
}

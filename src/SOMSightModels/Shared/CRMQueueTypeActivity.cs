/*
 * CRM queue activity codes 3 to 10; each assessment type has Finalized and Finalized2 entries, and
 * 0 names no member.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum CRMQueueTypeActivity
    {
        BeaconOfPerformanceFinalized = 3,
        BeaconOfPerformanceFinalized2 = 4,
        CrystalOfInnovationFinalized = 5,
        AssessmentFinalized = 6,
        CrystalOfInnovationFinalized2 = 7,
        EyeOfTeamFinalized = 8,
        EyeOfTeamFinalized2 = 9,
        Opportunity = 10
    }
}

/*
 * Plan states Basic 0, Active 1, EXPIRED 2; the default is Basic.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum SOMSightPlanStatus
    {
        Basic = 0,
        Active = 1,
        EXPIRED = 2
    }
}

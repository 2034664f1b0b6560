/*
 * Zones numbered 1 to 4, the same numbers as ModuleZoneEnum uses.
 */
using System;
using PayPal.Api;
using SOMSightModels.Users;

namespace SOMSightModels.Shared
{
    public enum ModularityZone
    {
        User = 1,
        Campaign = 2,
        Country = 3,
        Plan = 4
    }
}

/*
 * The same 1 to 4 numbering as ModularityZone, with By-prefixed names.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum ModuleZoneEnum
    {
        ByUser = 1,
        ByCampaign = 2,
        ByCountry = 3,
        BySOMSightPlan = 4
    }
}

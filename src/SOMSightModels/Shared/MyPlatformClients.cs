/*
 * SamLive 1 and Sam360 2, numbered as in MeasureMyPlatformClients.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum MyPlatformClients
    {
        SamLive = 1,
        Sam360 = 2
    }
}

using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// MyPlatformClients
    /// </summary>
    public enum MyPlatformClients
    {
        SamLive = 1,
        Sam360 = 2
    }
}

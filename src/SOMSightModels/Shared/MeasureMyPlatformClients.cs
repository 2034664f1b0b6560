using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// MeasureMyPlatformClients
    /// </summary>
    public enum MeasureMyPlatformClients
    {
        SAMLiveAgent = 1,
        SAM360Agent = 2
    }
}

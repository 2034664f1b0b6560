/*
 * Two client agents numbered 1 and 2; 0 names neither.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum MeasureMyPlatformClients
    {
        SAMLiveAgent = 1,
        SAM360Agent = 2
    }
}

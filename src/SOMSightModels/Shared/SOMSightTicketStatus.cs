using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// SOMSightTicketStatus
    /// </summary>
    public enum SOMSightTicketStatus
    {
        Open = 0,
        Closed = 1
    }
}

/*
 * Ticket states Open 0, which is the default, and Closed 1.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum SOMSightTicketStatus
    {
        Open = 0,
        Closed = 1
    }
}

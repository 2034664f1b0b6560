using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblSupportTickets
    /// </summary>
    public class NS_TblSupportTickets
    {

    }
}

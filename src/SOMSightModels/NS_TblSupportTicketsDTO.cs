using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblSupportTicketsDTO
    /// </summary>
    public class NS_TblSupportTicketsDTO
    {
        public string TicketMessage { get; set; }
    }
}

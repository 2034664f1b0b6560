/*
 * Ticket data with Id, TickedId string, date and message; Status defaults to Open, the zero value
 * of SOMSightTicketStatus.
 */
using System;

namespace SOMSightModels
{
    public class NS_TblSupportTicketsDTO
    {
        public int Id { get; set; }

        public string TickedId { get; set; }

        public DateTime CreatedDate { get; set; }

        public SOMSightModels.Shared.SOMSightTicketStatus Status { get; set; }

        public string TicketMessage { get; set; }
    }
}

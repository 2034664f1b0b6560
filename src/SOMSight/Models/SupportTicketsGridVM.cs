/*
 * Describes one support-ticket row: a numeric Id, a separate string TickedId, the message, the
 * creation date and a status enum.
 */
using SOMSightModels.Shared;
using System;

namespace SOMSight.Models
{
    public class SupportTicketsGridVM
    {
        public int Id { get; set; }
        public string TickedId { get; set; }
        public string TicketMessage { get; set; }
        public DateTime CreatedDate { get; set; }
        public SOMSightTicketStatus Status { get; set; }
    }
}

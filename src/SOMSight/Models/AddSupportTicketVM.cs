/*
 * Holds the single message text a user submits when adding a support ticket.
 */
namespace SOMSight.Models
{
    public class AddSupportTicketVM
    {
        public string MessageText { get; set; }
    }
}

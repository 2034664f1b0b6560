using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISupportTicketRepository
    /// </summary>
    public interface ISupportTicketRepository
    {

    }
}

using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// SupportTicketRepository
    /// </summary>
    public class SupportTicketRepository : ISupportTicketRepository
    {

    }
}

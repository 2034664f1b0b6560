/*
 * Declares creating a support ticket for a user and a tenant, both given as Guids, and reading one
 * user's tickets.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightServices
{
    public interface ISupportTicketService
    {
        Task CreateSupportTicketAsync(NS_TblSupportTicketsDTO pTicket, Guid pUserId, Guid pTenantId);

        Task<IEnumerable<NS_TblSupportTicketsDTO>> GetTicketsByUserAsync(Guid pUserId);
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISupportTicketRepository: the support tickets of the users
    /// </summary>
    public interface ISupportTicketRepository
    {
        Task InsertAsync(NS_TblSupportTicketsDTO pTicket, Guid pUserId, Guid pTenantId);

        Task<IEnumerable<NS_TblSupportTicketsDTO>> GetByUserAsync(Guid pUserId);
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    /// <summary>
    /// SupportTicketService
    /// </summary>
    public class SupportTicketService : ISupportTicketService
    {
        public Task CreateSupportTicketAsync(NS_TblSupportTicketsDTO pTicket, Guid pUserId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<NS_TblSupportTicketsDTO>> GetTicketsByUserAsync(Guid pUserId)
        {
            throw new NotImplementedException();
        }
    }
}

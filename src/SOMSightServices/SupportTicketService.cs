using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using SOMSightModels;
using SOMSightModels.Shared;

namespace SOMSightServices
{
    /// <summary>
    /// SupportTicketService: the support tickets a user opens
    /// </summary>
    public class SupportTicketService : ISupportTicketService
    {
        private readonly ISupportTicketRepository supportTicketRepository;

        public SupportTicketService(ISupportTicketRepository pSupportTicketRepository)
        {
            supportTicketRepository = pSupportTicketRepository;
        }

        /// <summary>
        /// Stores the ticket as open; the table refuses a ticket without text
        /// </summary>
        public Task CreateSupportTicketAsync(NS_TblSupportTicketsDTO pTicket, Guid pUserId, Guid pTenantId)
        {
            pTicket.Status = SOMSightTicketStatus.Open;
            return supportTicketRepository.InsertAsync(pTicket, pUserId, pTenantId);
        }

        public Task<IEnumerable<NS_TblSupportTicketsDTO>> GetTicketsByUserAsync(Guid pUserId)
        {
            return supportTicketRepository.GetByUserAsync(pUserId);
        }
    }
}

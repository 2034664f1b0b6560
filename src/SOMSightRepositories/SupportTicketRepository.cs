/*
 * Stores support tickets in NS_TblSupportTickets and reads back one user's tickets through Dapper
 * on the base repository's Connection; the ticket number shown to the user is built in SQL from
 * the row Id.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// SupportTicketRepository: NS_TblSupportTickets; a ticket's TickedId is its number as shown to the user
    /// </summary>
    public class SupportTicketRepository : BaseRepository, ISupportTicketRepository
    {
        public SupportTicketRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task InsertAsync(NS_TblSupportTicketsDTO pTicket, Guid pUserId, Guid pTenantId)
        {
            // The owner and tenant come from the arguments, not from the DTO. Status is written as
            // its enum's integer value, and Id and CreatedDate are not written by this insert.
            return Connection.ExecuteAsync("insert into NS_TblSupportTickets (UserId, TenantId, TicketMessage, Status) values (@pUserId, @pTenantId, @TicketMessage, @Status)",
                new { pUserId, pTenantId, pTicket.TicketMessage, Status = (int)pTicket.Status });
        }

        public Task<IEnumerable<NS_TblSupportTicketsDTO>> GetByUserAsync(Guid pUserId)
        {
            // TickedId is formatted from Id and zero-padded to six digits, so Id 42 gives
            // T-000042. Rows come newest first by Id.
            return Connection.QueryAsync<NS_TblSupportTicketsDTO>(@"select Id, 'T-' || lpad(Id::text, 6, '0') as TickedId, TicketMessage, CreatedDate, Status
from NS_TblSupportTickets where UserId = @pUserId order by Id desc", new { pUserId });
        }
    }
}

/*
 * Lets a signed-in user list their own support tickets and open new ones. Every read and write is
 * keyed by the session user's id, and new tickets also carry the session tenant id. All storage
 * goes through the support ticket service.
 */
namespace SOMSight.Controllers
{
    using AutoMapper;

    using ISOMSightServices;

    using SOMSight.Models;
    using SOMSight.Utils;
    using SOMSight.Utils.Extensions;
    using SOMSight.Utils.Helpers;

    using SOMSightModels;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using SOMSightServices;
    using System.Web.Mvc;

    using System.Web.Security;


    [Authorize]
    public class SupportController : BaseController
    {
        private ISupportTicketService supportTicketService;

        public SupportController(
            ISupportTicketService pSupportTicketService)
        {
            this.supportTicketService = pSupportTicketService;
        }

        [AuthorizationFilter]
        public ActionResult Index()
        {

            return View();
        }

        [AuthorizationFilter]
        [HttpPost]
        public async Task<ActionResult> GridListMySupportsCallback()
        {
            var _userData = this.Session.GetCurrentUser();
            
            var _model = new List<SupportTicketsGridVM>();

            // A null result from the service leaves the grid with an empty list, and the mapping
            // is skipped.
            var tickets = await this.supportTicketService.GetTicketsByUserAsync(_userData.Id);
            if(tickets != null)
            {
                _model = Mapper.Map<IEnumerable<NS_TblSupportTicketsDTO>, IEnumerable<SupportTicketsGridVM>>(tickets).ToList();

            }
            return this.PartialView("_MySupportsGrid", _model);
        }

        [AuthorizationFilter]
        [HttpPost]
        public async Task<JsonResult> SaveSupportTicket(AddSupportTicketVM pModel)
        {

            if (!this.ModelState.IsValid)
            {
                // Validation failures return error true with a fixed message and empty errors
                // text; nothing is saved.
                return this.Json(new { error = true, message = "Check your data", errors = string.Empty });
            }

            var userData = Session.GetCurrentUser();

            try
            {
                // Only the message text comes from the form; the user and tenant ids are passed
                // separately from the session.
                var supportTicket = new NS_TblSupportTicketsDTO()
                {
                    TicketMessage = pModel.MessageText

                };
                await this.supportTicketService.CreateSupportTicketAsync(supportTicket, userData.Id, userData.TenantId);

                return this.Json(new { error = false, message = string.Empty, errors = string.Empty });
            }
            catch (Exception ex)
            {
                // Any exception while saving comes back as error true, with the exception's
                // message in errors.
                return this.Json(new { error = true, message = "Check your data", errors = ex.Message });
            }

        }
    }
}

/*
 * Embeds reports for the signed-in user. Each action asks the injected embed service for an embed
 * result and renders the EmbedReport view with only that result's Configuration. Index passes no
 * report choice or user. The other actions pass a report value from
 * SOMSightModels.Shared.PowerBIReport and the current user's id from session. The lead nurturing
 * actions also pass the user's tenant id. All of them render through GetEmbedReport, except Index,
 * which builds the same view directly.
 */
using AutoMapper;
using ISOMSightServices.PowerBIEmbedded;
using SOMSight.Utils;
using SOMSight.Utils.Extensions;
using SOMSightModels.PowerBIEmbedded;
using System;
using System.Web;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    [AuthorizationFilter]
    public class PowerBIController : Controller
    {
        /// <summary>
        /// Injected once and only read afterwards; every action depends on it for its embed result.
        /// </summary>
        private readonly IEmbedService _embedService;

        public PowerBIController(IEmbedService pEmbedService)
        {
            _embedService = pEmbedService;
        }

        #region Actions

        /// <summary>
        /// Endpoint for embedding generic SOMSight report
        /// </summary>
        public async System.Threading.Tasks.Task<ActionResult> Index()
        {
            // The first two arguments are null in every call here, and this call names no report
            // or user, so the service alone decides what is embedded.
            var embedResult = await _embedService.EmbedReport(null, null);

            return View("EmbedReport", embedResult.Configuration);
        }

        /// <summary>
        /// Endpoint for embedding the personal report for the logged in user
        /// </summary>
        public async System.Threading.Tasks.Task<ActionResult> PersonalReport()
        {
            // The id comes from the session rather than the request, so each user gets an embed
            // built for their own id.
            Guid userId = Session.GetCurrentUser().Id;

            var embedResult = await _embedService.EmbedReport(null, null, SOMSightModels.Shared.PowerBIReport.PersonalReport, userId);
            return GetEmbedReport(embedResult);            
        }

        /// <summary>
        /// Endpoint for embedding the "Social Listening" report for the logged in user
        /// </summary>
        public async System.Threading.Tasks.Task<ActionResult> SocialListening()
        {
            Guid userId = Session.GetCurrentUser().Id;

            var embedResult = await _embedService.EmbedReport(null, null, SOMSightModels.Shared.PowerBIReport.SocialListening, userId);
            return GetEmbedReport(embedResult);
        }

        /// <summary>
        /// Endpoint for embedding the "Lead nurturing - General view" report for the logged in user
        /// </summary>
        public async System.Threading.Tasks.Task<ActionResult> LeadNurturingGeneralView()
        {
            // The user is read once so that the id and the tenant id come from the same session
            // user.
            var currentUser = Session.GetCurrentUser();

            var embedResult = await _embedService.EmbedReport(null, null, SOMSightModels.Shared.PowerBIReport.LeadNurturingGeneralView, currentUser.Id, currentUser.TenantId);
            return GetEmbedReport(embedResult);
        }

        /// <summary>
        /// Endpoint for embedding the "Lead nurturing - Detail view" report for the logged in user
        /// </summary>
        public async System.Threading.Tasks.Task<ActionResult> LeadNurturingDetailView()
        {
            var currentUser = Session.GetCurrentUser();

            var embedResult = await _embedService.EmbedReport(null, null, SOMSightModels.Shared.PowerBIReport.LeadNurturingDetailView, currentUser.Id, currentUser.TenantId);
            return GetEmbedReport(embedResult);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Invoke the actual embed report rendering and pass the embed configuration  
        /// </summary>
        /// <param name="pEmbedResult">Embed report</param>
        private ActionResult GetEmbedReport(PowerBIResultDTO pEmbedResult)
        {
            // Only the Configuration of the result reaches the view; nothing else on the DTO is
            // passed to it.
            return View("EmbedReport", pEmbedResult.Configuration);
        }

        #endregion
    }
}

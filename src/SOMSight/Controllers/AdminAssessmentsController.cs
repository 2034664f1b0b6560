/*
 * Streams an assessment recommendations Word file to users holding the Administrator or Consultant
 * roles. The request's mode picks either the basic or the advanced assessment service. That
 * service builds the document from the user's tenant and the application's physical root path. The
 * controller then strips spaces and Spanish accented letters from the file name and writes the
 * bytes straight to the HTTP response instead of returning a view.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using ISOMSightServices;
using SOMSightModels;
using SOMSightModels.Users;
using SOMSight.Utils.Extensions;

namespace SOMSight.Controllers
{
    /// <summary>
    /// Every action in this controller runs behind AdminAuthFilter with these three role names.
    /// </summary>
    [AdminAuthFilter("Administrator", "Consultant", "Consultant Advanced")]
    public class AdminAssessmentsController : Controller
    {
        private readonly IAssessmentService assessmentService;
        private readonly IAssessmentAdvancedService assessmentAdvancedService;
        private readonly ISOMSightServices.Users.IUserService userService;
        public AdminAssessmentsController(
                                                IAssessmentService pAssessmentService,
                                                IAssessmentAdvancedService pAssessmentAdvancedService,
                                                ISOMSightServices.Users.IUserService pUserService
                                                )

        {
            this.assessmentService = pAssessmentService;
            this.assessmentAdvancedService = pAssessmentAdvancedService;
            this.userService = pUserService;
        }

        // GET: Admin Assessments
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// The result is written to Response directly, so the method returns a plain Task. A mode
        /// that is neither Basic nor Advanced leaves _data null, and nothing is written.
        /// </summary>
        public async Task DownloadAssessmentRecommendation(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, string pLanguageId)
        {
            DownloadAssessmentWordDTO _data = null;
            // The user is loaded only to get the TenantId the download services need.
            var _user = await userService.GetbyUserIdAsync(pUserId);

            // Server.MapPath turns "~/" into the application's physical root folder, which both
            // services receive.
            string _serverBasePath = "~/";
            if (pAssessmentMode == (int)AssessmentModes.Basic)
            {
                _data = await assessmentService.DownloadAssessmentsWordAsync(pUserId, _user.TenantId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, Server.MapPath(_serverBasePath), pLanguageId);
            }
            else if (pAssessmentMode == (int)AssessmentModes.Advanced)
            {
                _data = await assessmentAdvancedService.DownloadAssessmentsWordAsync(pUserId, _user.TenantId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, Server.MapPath(_serverBasePath), pLanguageId);
            }


            if (_data != null)
            {
                // Removes spaces and swaps accented vowels and ñ for plain letters, so the
                // unquoted filename in the header holds none of them. For example, "Informe
                // Técnico Año.docx" becomes "InformeTecnicoAno.docx".
                _data.FileName = _data.FileName.Replace(" ", string.Empty).Replace("á", "a").Replace("Á", "A").Replace("é", "e")
                    .Replace("É", "E").Replace("í", "i").Replace("Í", "I").Replace("ó", "o").Replace("Ó", "O").Replace("ú", "u")
                    .Replace("Ú", "U").Replace("ñ", "n").Replace("Ñ", "N");

                // Clear drops anything already buffered so the response holds only the file bytes.
                // End then stops the request so no further output is appended.
                Response.Clear();
                Response.AddHeader("Content-Disposition", "attachment; filename=" + _data.FileName);
                Response.AddHeader("Content-Length", _data.FileByteAray.Length.ToString());
                Response.BinaryWrite(_data.FileByteAray);
                Response.End();
            }




        }
    }
}

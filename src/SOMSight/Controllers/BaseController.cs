using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using SOMSightModels.Files;

namespace SOMSight.Controllers
{
    /// <summary>
    /// Members shared by the site's controllers
    /// </summary>
    public class BaseController : Controller
    {
        private const string TEMP_USER_INDENTIFIER = "TEMP_USER_INDENTIFIER";

        /// <summary>
        /// Copies an uploaded file into a FileDTO for the services
        /// </summary>
        public FileDTO ConvertHttpPostedFileToDTO(HttpPostedFileBase pFile)
        {
            return new FileDTO
            {
                InputStream = pFile.InputStream,
                FileName = Path.GetFileName(pFile.FileName),
                Ext = Path.GetExtension(pFile.FileName),
                MimeType = pFile.ContentType
            };
        }

        /// <summary>
        /// The temporary user of the free assessment kept in the TEMP_USER_INDENTIFIER cookie, or Guid.Empty
        /// </summary>
        public Guid ContainsFreeAssessmentCookie()
        {
            Guid _tempUserId;
            var _cookie = ControllerContext.HttpContext.Request.Cookies[TEMP_USER_INDENTIFIER];

            return _cookie != null && Guid.TryParse(_cookie.Value, out _tempUserId) ? _tempUserId : Guid.Empty;
        }

        /// <summary>
        /// Renders a view (e-mail templates, report pages) to a string
        /// </summary>
        protected string RenderRazorViewToString(string pViewName, object pModel)
        {
            // after an await under Mono the view engine needs the request's HttpContext back
            System.Web.HttpContext.Current = System.Web.HttpContext.Current ?? ControllerContext.HttpContext.ApplicationInstance.Context;
            ViewData.Model = pModel;
            using (var _writer = new StringWriter())
            {
                var _viewResult = ViewEngines.Engines.FindPartialView(ControllerContext, pViewName);
                var _viewContext = new ViewContext(ControllerContext, _viewResult.View, ViewData, TempData, _writer);
                _viewResult.View.Render(_viewContext, _writer);
                _viewResult.ViewEngine.ReleaseView(ControllerContext, _viewResult.View);

                return _writer.GetStringBuilder().ToString();
            }
        }

        /// <summary>
        /// Sets the thread's culture to the language when it names one
        /// </summary>
        protected void SetCultureInteno(string pLanguageId)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(pLanguageId);
            }
            catch (CultureNotFoundException)
            {
            }
        }

        /// <summary>
        /// Adds a model error to a property
        /// </summary>
        public void AddModelErrors(string pPropertyName, string pErrorMessage)
        {
            ModelState.AddModelError(pPropertyName, pErrorMessage);
        }
    }
}

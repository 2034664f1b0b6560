/*
 * Serves the public pages of the site and a set of PayPal payment endpoints. Page actions render
 * views or partials, taking the tenant id from the session to load tenant details for the contact
 * modal and to fetch the tenant's terms and data-protection documents in the session's language.
 * Payment actions hand all PayPal work to injected services: the browser first asks for a new
 * payment id, then calls back to execute it. PayPal itself posts events to the webhook, whose raw
 * body is re-read from the request stream.
 */
using AutoMapper;
using ISOMSightServices;
using ISOMSightServices.Files;
using Newtonsoft.Json.Linq;
using PayPal.Api;
using SOMSight.Models;
using SOMSight.Models.Account;
using SOMSight.Utils;
using SOMSight.Utils.Extensions;
using SOMSightModels.SAMLive;
using SOMSightModels.Tenant;
using SOMSightModels.Users;
using SOMSightModels.Utils;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    public class HomeController : BaseController
    {
        /// <summary>
        /// Every service field is set only in the constructor and is never reassigned in the shown
        /// code, including the ones not marked readonly.
        /// </summary>
        private readonly IAssessmentService assessmentService;

        private IPayPalPaymentService _payPalPaymentService;
        private IPayPalSubscriptionsService _payPalSubscriptionsService;
        private IPayPalConfigurationService _payPalConfigurationService;
        private ISOMSightPlanModularityService _SOMSightPlanModularityService;

        private readonly ITenantService tenantService;

        private readonly ISessionState sessionState;
        private IFileManagerLocalStorageService fileManagerLocalStorageService;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pAssessmentService"></param>
        /// <param name="pPayPalPaymentService"></param>
        /// <param name="pPayPalSubscriptionsService"></param>
        /// <param name="pPayPalConfigurationService"></param>
        /// <param name="pTenantService"></param>
        /// <param name="pSOMSightPlanModularityService"></param>
        /// <param name="pSessionState"></param>
        /// <param name="pFileManagerLocalStorageService"></param>
        public HomeController(IAssessmentService pAssessmentService,
            IPayPalPaymentService pPayPalPaymentService,
            IPayPalSubscriptionsService pPayPalSubscriptionsService,
            IPayPalConfigurationService pPayPalConfigurationService,
            ITenantService pTenantService, ISOMSightPlanModularityService pSOMSightPlanModularityService,
            ISessionState pSessionState,
            IFileManagerLocalStorageService pFileManagerLocalStorageService)
        {
            assessmentService = pAssessmentService;
            _payPalPaymentService = pPayPalPaymentService;
            _payPalSubscriptionsService = pPayPalSubscriptionsService;
            _payPalConfigurationService = pPayPalConfigurationService;
            tenantService = pTenantService;
            _SOMSightPlanModularityService = pSOMSightPlanModularityService;
            sessionState = pSessionState;
            fileManagerLocalStorageService = pFileManagerLocalStorageService;
        }

        /// <summary>
        /// View Index
        /// </summary>
        /// <returns></returns>
        public async Task<ActionResult> Index()
        {
            return View();
        }

        /// <summary>
        /// Muestra la vista del About
        /// </summary>
        /// <returns>Vista del About</returns>
        public ActionResult About()
        {
            ViewBag.Message = "Your application description page.";
            return View();
        }

        /// <summary>
        /// Menu
        /// </summary>
        /// <returns></returns>
        public PartialViewResult Menu()
        {
            // The flag is true whenever the cookie helper returns any Guid other than Guid.Empty,
            // so the _Menu partial can branch on it; an empty Guid means no such cookie was found.
            ViewBag.cookieFreeAssessmentPresent = ContainsFreeAssessmentCookie() != Guid.Empty;
            return PartialView("_Menu");
        }

        /// <summary>
        /// Gets the model for contact us modal
        /// </summary>
        /// <returns></returns>
        public PartialViewResult ContactUs()
        {
            // The tenant id comes from the session through GetDataWithOutLogin, and the TenantDTO
            // it identifies is mapped into TenantVM with AutoMapper's static Mapper for the
            // partial.
            UserSession userSession = this.Session.GetDataWithOutLogin();
            TenantVM model = Mapper.Map<TenantDTO, TenantVM>(this.tenantService.GetTenantById(userSession.TenantId));
            return PartialView("_ContactUs", model);
        }

        /// <summary>
        /// CreatePaymentLightBox - Lightbox Method in Ajax
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult CreatePaymentLightBox()
        {
            var Url = System.Web.HttpContext.Current.Request.Url;

            // The return URL keeps the current request's host and port but always uses the http
            // scheme and ends with a slash, so an authority of h:8080 gives the http prefix, then
            // h:8080, then a trailing slash. The payment is created with the sale intent.
            string modifiedReturnUrl = string.Format("http://{0}/", Url.Authority);
            var createdPayment = _payPalPaymentService.CreatePayment(modifiedReturnUrl, "sale");

            // Only the id of the created payment is returned, as a JSON object with a single id
            // property.
            var result = new { id = createdPayment.id };

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// PaymentSuccessful - Lightbox Method in Ajax
        /// </summary>
        /// <param name="paymentId"></param>
        /// <param name="token"></param>
        /// <param name="PayerID"></param>
        /// <returns></returns>
        public JsonResult PaymentSuccessful(string paymentId, string token, string PayerID)
        {
            //Capture Payment
            var authorization = _payPalPaymentService.CapturePayment(paymentId);

            //Execute Payment
            var payment = _payPalPaymentService.ExecutePayment(paymentId, PayerID);
            // The id returned is the one from the execute call, which runs after the capture call
            // on the same payment id.
            var result = new { id = payment.id };

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// PaymentCancelled - Lightbox Method in Ajax
        /// </summary>
        /// <returns></returns>
        public ActionResult PaymentCancelled()
        {
            // Cancelling always sends the browser to the app-relative Error path instead of
            // returning JSON like the other payment actions.
            return Redirect("~/Error");
        }

        /// <summary>
        /// Ejecuta el pago
        /// </summary>
        /// <param name="paymentID"></param>
        /// <param name="payerID"></param>
        /// <returns>Retorna obj de tipo Json con el identificador del pago</returns>
        [HttpPost]
        public JsonResult PaymentExcecute(string paymentID, string payerID)
        {
            // Unlike PaymentSuccessful, this action only executes the payment, with no capture
            // call first, and it accepts only POST.
            var payment = _payPalPaymentService.ExecutePayment(paymentID, payerID);

            var result = new { id = payment.id };

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Metodo que recibe los eventos enviados por PAYPAL
        /// </summary>
        /// <returns>Retorna la respuesta 200 de SUCCESSFUL</returns>
        public ActionResult Webhook()
        {
            var apiContext = _payPalConfigurationService.GetAPIContext("");
            var headers = base.HttpContext.Request.Headers;
            // The body is parsed as dynamic JSON, so a missing id gives null rather than a
            // compile-time error, while a body that is not valid JSON makes JObject.Parse throw.
            dynamic bodyReceived = JObject.Parse(HomeController.RequestBody());
            string webhookId = bodyReceived.id;
            // The event type is not read from the posted body: the body's id is used to fetch the
            // event from PayPal through the SDK's WebhookEvent.Get, and event_type is read from
            // that response.
            string eventType = WebhookEvent.Get(apiContext, webhookId).event_type;
            switch (eventType)
            {
                case "PAYMENT.CAPTURE.COMPLETED":
                    break;
                case "PAYMENT.CAPTURE.DENIED":
                    break;
                case "PAYMENT.SALE.PENDING":
                    break;
                default:
                    break;
            }
            // Every event type, known or not, ends in the same 200 response, so PayPal receives a
            // success status whenever parsing and the lookup did not throw.
            return new HttpStatusCodeResult(200);
        }

        /// <summary>
        /// Consulta el request body del webhook recibido
        /// </summary>
        /// <returns></returns>
        public static string RequestBody()
        {
            var bodyStream = new StreamReader(System.Web.HttpContext.Current.Request.InputStream);
            // Rewinding to the start makes ReadToEnd return the whole body even if an earlier read
            // of the request has already moved the stream position.
            bodyStream.BaseStream.Seek(0, SeekOrigin.Begin);
            var bodyText = bodyStream.ReadToEnd();
            return bodyText;
        }

        public async Task<ActionResult> TermsAndConditions()
        {
            UserSession userSession = this.Session.GetDataWithOutLogin();
            // The language comes from the session key SELECTED_LANGUAGE_ID and falls back to the
            // DefaultLanguage app setting when the session has no value.
            string currentLanguageId = (this.sessionState.Get("SELECTED_LANGUAGE_ID") ?? System.Configuration.ConfigurationManager.AppSettings["DefaultLanguage"]).ToString();
            // The site root from Server.MapPath is passed so the service can resolve the tenant's
            // file on local disk; File then streams it from that path with the returned content
            // type and download name.
            DownloadFileDTO file = await fileManagerLocalStorageService.GetTermsAndConditionsByTenantAndLaguageAsync(userSession.TenantId, Server.MapPath("~/"), currentLanguageId);
            return File(file.FilePath, file.ContentType, file.FileName);
        }

        public async Task<ActionResult> DataProtection()
        {
            UserSession userSession = this.Session.GetDataWithOutLogin();
            string currentLanguageId = (this.sessionState.Get("SELECTED_LANGUAGE_ID") ?? System.Configuration.ConfigurationManager.AppSettings["DefaultLanguage"]).ToString();
            // Same steps as TermsAndConditions, asking the service for the data-protection
            // document instead.
            DownloadFileDTO file = await fileManagerLocalStorageService.GetDataProtectionByTenantAndLaguageAsync(userSession.TenantId, Server.MapPath("~/"), currentLanguageId);
            return File(file.FilePath, file.ContentType, file.FileName);
        }
        
    }
}

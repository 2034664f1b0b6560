/*
 * Connects signed-in tenants to PayPal billing: CreatePlan builds a billing plan definition from a
 * stored range price, CreatePayment creates a billing agreement for the session user and
 * PaymentExcecute executes it, and CancelBillingAgreement ends one. BillingSubscriptionWebHooks
 * takes PayPal notifications, fetches each event again through the API context built in the
 * constructor, appends it to a log file and hands completed sales to the subscriptions service.
 * The other actions pass their arguments straight to the subscriptions service, which does all
 * PayPal work. The controller itself only gathers session, tenant and price data for these calls.
 */
namespace SOMSight.Controllers
{
    #region

    using AutoMapper;

    using ISOMSightServices;
    using ISOMSightServices.Paypal;

    using Newtonsoft.Json.Linq;

    using PayPal.Api;
    using SOMSight.Models;
    using SOMSight.Models.Plans;

    using SOMSight.Utils;
    using SOMSight.Utils.Extensions;

    using SOMSight.Models.Account;
    using SOMSightModels.Payment;
    using SOMSightModels.Shared;

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using System.Web;

    #endregion

    /// <summary>
    /// The paypal controller.
    /// </summary>
    [System.Web.Mvc.Authorize]
    public class PaypalController : System.Web.Mvc.Controller
    {
        /// <summary>
        /// The _pay pal subscriptions service.
        /// </summary>
        private IPayPalSubscriptionsService _payPalSubscriptionsService;

        /// <summary>
        /// The _pay pal configuration service.
        /// </summary>
        private readonly IPayPalConfigurationService _payPalConfigurationService;

        /// <summary>
        /// The _pay pal plan service.
        /// </summary>
        private readonly IPaypalPlanService _payPalPlanService;

        /// <summary>
        /// The _api context.
        /// </summary>
        private APIContext _apiContext;

        /// <summary>
        /// Used by CreatePayment to resolve the session user's tenant record, whose name and id go
        /// into the agreement.
        /// </summary>
        private ITenantService tenantService;
        /// <summary>
        /// Used by CreatePlan to find the price row that the new billing plan is tied to.
        /// </summary>
        private IRangePriceByPlanService rangePriceByPlanService;

        /// <summary>
        /// Initializes a new instance of the <see cref="PaypalController"/> class.
        /// </summary>
        /// <param name="pPayPalSubscriptionsService">
        /// The p pay pal subscriptions service.
        /// </param>
        /// <param name="pPayPalConfigurationService">
        /// The p pay pal configuration service.
        /// </param>
        /// <param name="pPayPalPlanService">
        /// The p pay pal plan service.
        /// </param>
        public PaypalController(
            IPayPalSubscriptionsService pPayPalSubscriptionsService,
            IPayPalConfigurationService pPayPalConfigurationService,
            IPaypalPlanService pPayPalPlanService,
            ITenantService pTenantService,
            IRangePriceByPlanService pRangePriceByPlanService)
        {
            this._payPalSubscriptionsService = pPayPalSubscriptionsService;
            this._payPalConfigurationService = pPayPalConfigurationService;
            // The PayPal API context is obtained once per controller instance here and reused by
            // the webhook action to fetch events by id.
            this._apiContext = _payPalConfigurationService.GetAPIContext("");
            this._payPalPlanService = pPayPalPlanService;
            this.tenantService = pTenantService;
            this.rangePriceByPlanService = pRangePriceByPlanService;
        }

        /// <summary>
        /// The index.
        /// </summary>
        /// <returns>
        /// The <see cref="System.Web.Mvc.ActionResult"/>.
        /// </returns>
        [AuthorizationFilter]
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// The create plan.
        /// </summary>
        /// <param name="pModel">
        /// The p model.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        [System.Web.Mvc.HttpPost]
        [System.Web.Mvc.AllowAnonymous]
        public async Task CreatePlan(PlanDefinitionVM pModel)
        {

            var _paymentDefinitions = new List<PaypalPaymentDefinitionDTO>();
            // Looks up the price row for the chosen plan, payment cycle and device range; if
            // nothing matches and null comes back, reading RangePrice.Id below throws.
            var RangePrice = await rangePriceByPlanService.GetRangePricePlanAsync(pModel.SelectedSOMSightPlanId, pModel.SelectedPaymentTypeCycleId, pModel.SelectedRangeId);
            // A single regular definition billed every 1 unit of the chosen frequency, so a MONTH
            // frequency bills once a month, with no trial definition ahead of it.
            _paymentDefinitions.Add(
                new PaypalPaymentDefinitionDTO
                {
                    Type = PaypalPaymentDefinitionType.Regular, // REGULAR / TRIAL
                    FrecuencyInterval = 1,
                    Frecuency = pModel.Frecuency, //MONTH / WEEK / DAY / YEAR
                    Cycles = 0, // 0 for infinite cycles
                    Currency = "USD",
                    PaypalPlan = new PaypalPlanDTO
                    {
                        RangePriceByPlan = RangePrice
                    }
                });


            // Merchant preferences allow one failed payment attempt, bill any outstanding amount
            // automatically, and continue the agreement when the first payment fails; the plan
            // carries both the range price id and the object itself.
            var _paypalPlanDTO = new PaypalPlanDTO // PAYPAL
                {
                    RangePriceByPlanId = RangePrice.Id,
                    RangePriceByPlan = RangePrice,
                    PlanType = PaypalBillingPlanType.INFINITE,
                    PaymentDefinition = _paymentDefinitions,
                    MerchantPreferencesCancelUrl = "https://www.portal.example/Paypal/CancelSubscription",
                    MerchantPreferencesReturnlUrl = "https://www.portal.example/Paypal/ApproveAgreement",
                    MerchantPreferencesMaxFailAttemps = 1,
                    MerchantPreferencesAutoBillAmount = PaypalAutoBillAmount.YES,
                    MerchantPreferencesPaypalInitialFailAmountAction =
                        PaypalInitialFailAmountAction.CONTINUE,
                    Status = true
                };

                // The service receives the whole DTO, including the payment definition list built
                // above.
                this._payPalPlanService.CreatePaypalBillingPlan(_paypalPlanDTO);
        }

        /// <summary>
        /// The get plans.
        /// </summary>
        [AuthorizationFilter]
        public void GetPlans()
        {
            this._payPalSubscriptionsService.GetPlans();
        }

        /// <summary>
        /// The get plan.
        /// </summary>
        /// <param name="pPlanId">
        /// The p plan id.
        /// </param>
        [AuthorizationFilter]
        public void GetPlan(string pPlanId)
        {
            this._payPalSubscriptionsService.GetPlan(pPlanId);
        }

        /// <summary>
        /// The delete plan.
        /// </summary>
        /// <param name="pPlanId">
        /// The p plan id.
        /// </param>
        [AuthorizationFilter]
        public void DeletePlan(string pPlanId)
        {
            this._payPalSubscriptionsService.DelentePlan(pPlanId);
        }

        /// <summary>
        /// The create payment.
        /// </summary>
        /// <param name="pModel">
        /// The p model.
        /// </param>
        /// <returns>
        /// The <see cref="System.Web.Mvc.JsonResult"/>.
        /// </returns>
        [System.Web.Mvc.HttpPost]
        [AuthorizationFilter]
        public System.Web.Mvc.JsonResult CreatePayment(PaymentVM pModel)
        {
            // The session user supplies both the tenant looked up here and the user id passed on
            // with the agreement.
            UserSession _userData = this.Session.GetCurrentUser();
            var tenantDTO = tenantService.GetTenantById(_userData.TenantId);
            var tenantName = tenantDTO.Name;
            // The posted view model is mapped to a payment DTO, and its tenant id is then set from
            // the tenant record loaded above.
            var plan = Mapper.Map<PaymentVM, PaymentDTO>(pModel);
            plan.pTenantId = tenantDTO.Id;
            // The agreement is created with the tenant name and the current local time; the second
            // argument is passed as null.
            Agreement _createdPaypalBillingAgreement = this._payPalSubscriptionsService.CreateBillingAgreement(
                plan,
                null,
                "Test Agreement 1",
                tenantName,
                DateTime.Now,
                _userData.Id);

            // Only the token of the created agreement is returned to the client, wrapped as { data
            // = token }.
            return
                this.Json(new { data = _createdPaypalBillingAgreement.token });
        }

        /// <summary>
        /// The payment excecute.
        /// </summary>
        /// <param name="paymentID">
        /// The payment id.
        /// </param>
        /// <param name="payerID">
        /// The payer id.
        /// </param>
        [AuthorizationFilter]
        public void PaymentExcecute(string paymentID, string payerID)
        {
            UserSession _userData = this.Session.GetCurrentUser();
            // The paymentID query value is passed to the service together with the session user
            // id.
            _payPalSubscriptionsService.ExecuteBillingAgreement(paymentID, _userData.Id);
        }

        /// <summary>
        /// The get billing agreement.
        /// </summary>
        /// <param name="agreementId">
        /// The agreement id.
        /// </param>
        [AuthorizationFilter]
        public void GetBillingAgreement(string agreementId)
        {
            this._payPalSubscriptionsService.GetBillingAgreement(agreementId);
        }


        /// <summary>
        /// Anonymous, so PayPal can post notifications without a login; only the event id is read
        /// from the posted body, and the event data used afterwards comes back from the API.
        /// </summary>
        [System.Web.Mvc.AllowAnonymous]
        public System.Web.Mvc.ActionResult BillingSubscriptionWebHooks()
        {
            System.Collections.Specialized.NameValueCollection header = HttpContext.Request.Headers;
            var paypalInfo = string.Empty;

            // Reading the raw request stream gives the JSON body as posted; disposing the reader
            // at the end of the block also closes that stream.
            using (StreamReader stream = new StreamReader(System.Web.HttpContext.Current.Request.InputStream))
            {
                paypalInfo = stream.ReadToEnd();
            }
            // A body that isn't valid JSON makes JObject.Parse throw, so the action fails before
            // anything is logged.
            dynamic data = JObject.Parse(paypalInfo);
            string AcceptedEventID = data.id;

            // The event is fetched from PayPal by id with the stored API context, and every step
            // below works on that fetched copy.
            WebhookEvent webhookEvent = WebhookEvent.Get(_apiContext, AcceptedEventID);
            string logsPath = Server.MapPath(Url.Content("~/LogPaypal.txt"));

            string jsonRS = webhookEvent.ConvertToJson();

            // The writer opens in append mode, so each notification adds a separator line, a local
            // timestamp and the event JSON to the end of the same file.
            var stream2 = new StreamWriter(logsPath, true);
            stream2.WriteLine("---------------------------------------");
            stream2.WriteLine(DateTime.Now.ToString());
            stream2.WriteLine(jsonRS);
            stream2.Close();
            // Every event type reaches this point already logged; only a completed sale is acted
            // on here.
            switch (webhookEvent.event_type)
            {
                case "PAYMENT.CAPTURE.COMPLETED":
                    break;

                case "PAYMENT.CAPTURE.DENIED":
                    break;

                case "PAYMENT.SALE.PENDING":
                    break;

                case "PAYMENT.SALE.COMPLETED":
                    // The event resource is converted through JObject into the notification DTO
                    // that the service expects.
                    var model = JObject.FromObject(webhookEvent.resource).ToObject<SubscriptionPaymentNotificationDTO>();
                    this._payPalSubscriptionsService.RegisterSubscriptionPayment(model);
                    break;
            }

            // A 200 reply is sent for every event that got this far, whatever its type.
            return new System.Web.Mvc.HttpStatusCodeResult(200);
        }

        /// <summary>
        /// The cancel billing agreement.
        /// </summary>
        /// <param name="PaypalBillingAgreementCode">
        /// The paypal billing agreement code.
        /// </param>
        /// <returns>
        /// The <see cref="System.Web.Mvc.ActionResult"/>.
        /// </returns>
        [System.Web.Mvc.HttpPost]
        [System.Web.Mvc.ValidateAntiForgeryToken]
        [AuthorizationFilter]
        public System.Web.Mvc.ActionResult CancelBillingAgreement(string PaypalBillingAgreementCode)
        {
            UserSession _userData = this.Session.GetCurrentUser();

            // The service cancels the agreement named by the code posted from the form; the action
            // runs only with a valid anti-forgery token.
            bool result =
                this._payPalSubscriptionsService.CancelBillingAgreement(PaypalBillingAgreementCode);

            // Afterwards the user is sent to the Account controller's LogOffGet action.
            return RedirectToAction("LogOffGet", "Account");
        }
    }
}

/*
 * Runs the plan screens of a tenant site: the current plan and upgrade page, price lookups, PayPal
 * plan activation pages, promotional code redemption and the work done after an upgrade. Most
 * actions start from the session user and pass tenant id, plan id, payment cycle, device range and
 * language to the plan, price and tenant services. UpgradeSuccess has the longest path. It reloads
 * the user, rebuilds the session user and its modularity data, activates a linked organisation
 * when there is one, and sends two emails rendered from the same template. LoadPlanInfo and
 * GetPlanPrice run without login; LoadPlanInfo reads its tenant from pre-login session data.
 */
namespace SOMSight.Controllers
{
    using AutoMapper;

    using ISOMSightServices;
    using ISOMSightServices.Files;
    using ISOMSightServices.Paypal;
    using ISOMSightServices.Users;

    using SOMSight.Models;
    using SOMSight.Models.Account;
    using SOMSight.Models.Modularity;
    using SOMSight.Models.Paypal;
    using SOMSight.Models.PromotionalCode;
    using SOMSight.Utils;
    using SOMSight.Utils.Extensions;
    using SOMSight.Utils.Helpers;

    using SOMSightModels;
    using SOMSightModels.Email;
    using SOMSightModels.Payment;
    using SOMSightModels.PromoCodes;
    using SOMSightModels.Shared;
    using SOMSightModels.Tenant;
    using SOMSightModels.Users;
    using SOMSightModels.Utils;

    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Web;
    using System.Web.Mvc;

    /// <summary>
    /// The plan controller.
    /// </summary>
    [Authorize]
    [MultitenantFilter]
    public class PlanController : BaseController
    {
        /// <summary>
        /// The session state.
        /// </summary>
        private readonly ISessionState sessionState;

        /// <summary>
        /// The user service.
        /// </summary>
        private readonly IUserService userService;

        /// <summary>
        /// Sends the upgrade confirmation emails in UpgradeSuccess.
        /// </summary>
        private readonly IEmailService emailService;

        /// <summary>
        /// The config utility.
        /// </summary>
        private readonly IConfigUtility configUtility;

        /// <summary>
        /// The p pal config service.
        /// </summary>
        private readonly IPaypalPlanService paypalPlanService;
        /// <summary>
        /// The _modularity utility.
        /// </summary>
        private ModularityUtility modularityUtility;

        /// <summary>
        /// The _promotional code service.
        /// </summary>
        private readonly IPromoCodesService promotionalCodeService;
        private readonly IFileManagerLocalStorageService fileManagerLocalStorageService;
        /// <summary>
        /// Supplies tenant records by id or subdomain and the tenant skin used when rebuilding the
        /// session.
        /// </summary>
        private readonly ITenantService tenantService;
        /// <summary>
        /// Source of the prices returned by GetPlanPrice.
        /// </summary>
        private readonly IRangePriceByPlanService rangePriceByPlanService;
        /// <summary>
        /// Returns one plan's definition, or all definitions for a tenant, cycle, range and
        /// language.
        /// </summary>
        private readonly ISOMSightPlanModularityService SOMSightPlanModularityService;
        /// <summary>
        /// Lists a tenant's device ranges, which LoadPlanInfo shows and also uses for its default
        /// range.
        /// </summary>
        private readonly IDevicesByRangeService devicesByRangeService;
        /// <summary>
        /// Activates a linked SAM360 organisation after an upgrade.
        /// </summary>
        private readonly IChooseAnActionService chooseAnActionService;
        /// <summary>
        /// Initializes a new instance of the <see cref="PlanController"/> class.
        /// </summary>
        /// <param name="pSessionState">
        /// The p session state.
        /// </param>
        /// <param name="pUserService">
        /// The p user service.
        /// </param>
        /// <param name="pConfigUtility">
        /// The p config utility.
        /// </param>
        /// <param name="pPaypalPlanService">
        /// The p pay pal config service.
        /// </param>
        /// <param name="pModularityUtility">
        /// The p modularity utility.
        /// </param>
        /// <param name="pPromotionalCodeService">
        /// The p promotional code service.
        /// </param>
        /// <param name="pChooseAnActionService">
        /// The p choose an action service.
        /// </param>
        public PlanController(
            ISessionState pSessionState,
            IUserService pUserService,
            IEmailService pEmailService,
            IConfigUtility pConfigUtility,
            IPaypalPlanService pPaypalPlanService,
            ModularityUtility pModularityUtility,
            IPromoCodesService pPromotionalCodeService,
            IFileManagerLocalStorageService pFileManagerLocalStorageService,
            ITenantService pTenantService,
            IRangePriceByPlanService pRangePriceByPlanService,
            ISOMSightPlanModularityService pSOMSightPlanModularityService,
            IDevicesByRangeService pDevicesByRangeService,
             IChooseAnActionService pChooseAnActionService)
        {
            this.sessionState = pSessionState;
            this.userService = pUserService;
            this.emailService = pEmailService;
            this.configUtility = pConfigUtility;
            this.paypalPlanService = pPaypalPlanService;
            this.modularityUtility = pModularityUtility;
            this.promotionalCodeService = pPromotionalCodeService;
            this.fileManagerLocalStorageService = pFileManagerLocalStorageService;
            this.tenantService = pTenantService;
            this.rangePriceByPlanService = pRangePriceByPlanService;
            this.SOMSightPlanModularityService = pSOMSightPlanModularityService;
            this.devicesByRangeService = pDevicesByRangeService;
            this.chooseAnActionService = pChooseAnActionService;
        }

        /// <summary>
        /// The index.
        /// </summary>
        /// <returns>
        /// The <see cref="ActionResult"/>.
        /// </returns>
        [AuthorizationFilter]
        public ActionResult Index()
        {
            return this.View();
        }

        /// <summary>
        /// The upgrade.
        /// </summary>
        /// <returns>
        /// The <see cref="ActionResult"/>.
        /// </returns>
        [HttpGet]
        [AuthorizationFilter]
        public ActionResult Upgrade()
        {
            var userData = this.Session.GetCurrentUser();

            // The upgrade panel is flagged for every status except EXPIRED; for an expired plan
            // ViewBag.ShowUpgradePlan stays unset.
            if (userData.Status != SOMSightPlanStatus.EXPIRED)
            {
                this.ViewBag.ShowUpgradePlan = true;
            }

            var _viewModel = new PlansVM();
            // The view model carries only the session user's current plan.
            _viewModel.CurrentPlan = userData.UserPlan;
           
            return View(_viewModel);
        }

        /// <summary>
        /// The upgrade success.
        /// </summary>
        /// <returns>
        /// The <see cref="ActionResult"/>.
        /// </returns>
        [HttpGet]
        [AuthorizationFilter]
        public async Task<ActionResult> UpgradeSuccess()
        {
            var _userData = this.Session.GetCurrentUser();
            // The user is reread from the store by user name, so the session is rebuilt from
            // stored data and not from the old session copy.
            var _currentUser = await this.userService.GetbyUserNameAsync(_userData.UserName);

            // Mapping gives a fresh session object; the fields set below are then taken from the
            // route, the tenant service and the old session.
            var _userSession = Mapper.Map<UserDTO, UserSession>(_currentUser);


            var _tenantId = _userSession.TenantId;
            // The subdomain comes from the "tenant" route value; if that value is missing,
            // ToString on null throws.
            var tenantSubdomain = RouteData.Values["tenant"].ToString();

            _userSession.TenantSubdomain = tenantSubdomain;
            _userSession.TenantSkin = await this.tenantService.GetTenantSkinAsync(_tenantId, Server.MapPath("~/"));

            _userSession.ShowUpgradeOption = _userData.ShowUpgradeOption;
            _userSession.HighestPlanCode = _userData.HighestPlanCode;

            // The new session user is stored before the modularity and email steps, so it stays in
            // place even if a later step throws.
            this.Session.SetCurrentUser(_userSession);

            // SESSION MODULARITY

            this.modularityUtility.RemoveModularitySessionInfo();
            // The old modularity data was removed just above; it is loaded again for the refreshed
            // user's plan, campaign, country and tenant and stored in the session.
            var modularity =
                await
                this.modularityUtility.GetModularitySessionAsync(
                    _userSession.Id,
                    _userSession.CampaignId,
                    _userSession.CountryId,
                    _userSession.UserPlan.Id,
                    _userSession.TenantId,
                    Server.MapPath("~/"),
                    tenantSubdomain);
            this.Session.SetCurrentUserModularity(modularity);

            // The tenant record found by subdomain supplies the name used in both emails.
            var _tenant = await this.tenantService.GetTenantBySubdomainAsync(tenantSubdomain);
           
            // Only users linked to a SAM360 organisation trigger the activation call.
            if (_currentUser.SAM360OrganisationId.HasValue)
            {
                await this.chooseAnActionService.ActivateSAM360Organisation(_currentUser.SAM360OrganisationId.Value);
            }
            
            // The new plan's definition serves both as email content and as the model of the
            // success view.
            var _model = await this.SOMSightPlanModularityService.GetPlanDefinitionByPlan(_userSession.TenantId, _userSession.UserPlan.Id);
            UpgradePlanEmailVM _emailModel = new UpgradePlanEmailVM
            {
                CompanyName = _userSession.CompanyName,
                Plan = _model,
                TenantName = _tenant.Name,
                FinalText = string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_FinalText"), _tenant.Name)
            };

            // Mail to the user: the subject and the final text are translated templates with the
            // tenant name filled in.
            Email email = new Email
            {
                EmailTo = _userSession.UserEmail,
                Subject = string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_Subject_Upgrade_text"), _tenant.Name),
                Body = RenderRazorViewToString("UpgradePlanEmailTemplate", _emailModel),
                TenantId = _userData.TenantId
            };
            // Sent through the tenant's AmazoneSes account configuration.
            await this.emailService.SendEmailAsync(email, _userData.TenantId, EmailAccountConfigurationType.AmazoneSes);

            // A second mail with the same rendered body goes to the configured consultant address
            // and CC list, under a fixed subject.
            List<string> consultantEmaiListCCo = configUtility.GetConsultantEmailCCo();
            Email emailToConsultant = new Email
            {
                EmailTo = configUtility.GetConsultantEmail(),
                EmailCC = consultantEmaiListCCo,
                Subject = "SOMSight Plan",
                Body = RenderRazorViewToString("UpgradePlanEmailTemplate", _emailModel),
                TenantId = _userData.TenantId
            };
            await this.emailService.SendEmailAsync(emailToConsultant, _userData.TenantId, EmailAccountConfigurationType.AmazoneSes);

            // The two sends are awaited one after the other, so the success view renders only
            // after both complete; if either throws, no view is returned.
            return View(_model);
        }

        /// <summary>
        /// The activate paypal plan.
        /// </summary>
        /// <returns>
        /// The <see cref="ActionResult"/>.
        /// </returns>
        [HttpGet]
        [AuthorizationFilter]
        public async Task<ActionResult> ActivatePaypalPlan()
        {
            var _userData = this.Session.GetCurrentUser();
            // The plan shown is the one referenced by the session user's FirstRangePriceByPlan,
            // not an id taken from the request.
            var _newPlanDefinitionModel = await this.SOMSightPlanModularityService.GetPlanDefinitionByPlan(_userData.TenantId, _userData.FirstRangePriceByPlan.SOMSightPlanId);
            

            return View(_newPlanDefinitionModel);
        }

        /// <summary>
        /// The activate paypal plan upgrade.
        /// </summary>
        /// <param name="pSOMSightPlanId">
        /// The p id plan.
        /// </param>
        /// <returns>
        /// The <see cref="ActionResult"/>.
        /// </returns>
        [HttpGet]
        [AuthorizationFilter]
        public ActionResult ActivatePaypalPlanUpgrade(int pSOMSightPlanId,PaymentTimeCycle pPaymentTimeCycle, int pPlanRange)
        {
            var _userData = this.Session.GetCurrentUser();
            // The language id is read from session state; if the key is missing, ToString throws.
            var language = this.sessionState.Get("SELECTED_LANGUAGE_ID").ToString();

            // Definitions are fetched for the whole tenant, cycle and range, then narrowed to the
            // requested plan; for example, asking for plan 3 when that range has no definition for
            // plan 3 yields null and leads to Error.
            var _newPlanDefinitionModel = this.SOMSightPlanModularityService.GetPlansDefinition(_userData.TenantId,pPaymentTimeCycle,pPlanRange,language).Where(x=>x.PlanId == pSOMSightPlanId).FirstOrDefault();

            if (_newPlanDefinitionModel == null)
            {
                return RedirectToAction("Error");
            }

            // Reuses the ActivatePaypalPlan view with the chosen definition.
            return View("ActivatePaypalPlan", _newPlanDefinitionModel);
        }

        /// <summary>
        /// The error.
        /// </summary>
        /// <returns>
        /// The <see cref="ActionResult"/>.
        /// </returns>
        [HttpGet]
        [AllowAnonymous]
        public ActionResult Error()
        {
            return View();
        }

        /// <summary>
        /// The get plan price.
        /// </summary>
        /// <param name="pPaymentTimeCycle">
        /// The payment time.
        /// </param>
        /// <returns>
        /// The <see cref="JsonResult"/>.
        /// </returns>
        [HttpGet]
        [AllowAnonymous]
        public JsonResult GetPlanPrice(int pSOMSightPlanId, PaymentTimeCycle pPaymentTimeCycle, int pPlanRange)
        {
            // The price is returned as { data = price }; AllowGet is needed because MVC refuses
            // JSON over GET by default.
            var price = this.rangePriceByPlanService.GetPriceByPlanAndRangeAndPaymentTimeCycle(pSOMSightPlanId, pPaymentTimeCycle, pPlanRange);
            return this.Json(new { data = price }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The promotional code.
        /// </summary>
        /// <returns>
        /// The <see cref="PartialViewResult"/>.
        /// </returns>
        [HttpGet]
        [AuthorizationFilter]
        public PartialViewResult PromotionalCode()
        {
            return this.PartialView("_promotionalCode");
        }

        /// <summary>
        /// The promotional code.
        /// </summary>
        /// <param name="pModel">
        /// The p model.
        /// </param>
        /// <returns>
        /// The <see cref="ActionResult"/>.
        /// </returns>
        [HttpPost]
        [AuthorizationFilter]
        public async Task<ActionResult> PromotionalCode(PromoCodeEnterVM pModel)
        {
            // Invalid input re-renders the entry partial with its validation messages.
            if (!this.ModelState.IsValid)
            {
                return PartialView("_promotionalCode", pModel);
            }

            var _userData = this.Session.GetCurrentUser();
            string promoCodePropertyName = "PromotionalCode";
            // First step: check whether the code is available for this user's plan and tenant.
            var _promoAvliable =
                await
                this.promotionalCodeService.CheckPromoCodeAvailabilityAsync(
                    pModel.PromotionalCode,
                    _userData.UserPlan,
                    _userData.TenantId);

            // For an unavailable code, the translated invalid-code text is shown on the
            // PromotionalCode field.
            if (!_promoAvliable)
            {
                var tokensMessage = TranslatorHelper.TranslateTextByIdentifier("invalid_promotional_code_text");
                this.AddModelErrors(promoCodePropertyName, tokensMessage);
                return this.PartialView("_promotionalCode", pModel);
            }

            // Second step assigns the code, passing the session user id for both user arguments; a
            // false result shows the service's ErrorMesage.
            var _ressult =
                await
                this.promotionalCodeService.AsingPromotionalCodeAsync(
                    pModel.PromotionalCode,
                    _userData.Id,
                    _userData.Id,
                    _userData.UserPlan,
                    _userData.TenantId);
            if (!_ressult)
            {
                AddModelErrors(promoCodePropertyName, this.promotionalCodeService.ErrorMesage);
                return this.PartialView("_promotionalCode", pModel);
            }

            // After a successful assignment the code is loaded again to report its number of days
            // and its plan name.
            var _promoCode =
               await this.promotionalCodeService.GetPromoCodeByCodeAsync(pModel.PromotionalCode, _userData.TenantId);
            var _model = new PromotionalCodeSuccessAssignVM();
            _model.NumberOfDays = _promoCode.PromoDays;
            _model.PlanName = _promoCode.Plan.PlanName;

            return this.PartialView("_promoCodeSuccess", _model);
        }
        /// <summary>
        /// The load plan info.
        /// </summary>
        /// <param name="paymentTimeCicle">
        /// The payment time.
        /// </param>
        /// <param name="planRange">
        /// The plan range.
        /// </param>
        /// <returns>
        /// The <see cref="ActionResult"/>.
        /// </returns>
        [AllowAnonymous]
        public ActionResult LoadPlanInfo(PaymentTimeCycle? paymentTimeCicle = null, int? planRange = null)
        {
            // Runs without login, so the tenant comes from pre-login session data through
            // GetDataWithOutLogin.
            var userData = this.Session.GetDataWithOutLogin();
            var tenant = Mapper.Map<TenantDTO, TenantVM>(tenantService.GetTenantById(userData.TenantId));
            var language = this.sessionState.Get("SELECTED_LANGUAGE_ID").ToString();
            
            var vm = new SOMSightPlanDefinitionAndRanges();
            vm.Ranges = devicesByRangeService.GetAllDevicesByRangeByTenantId(tenant.Id);

            // Missing arguments fall back to the Yearly cycle and the tenant's first range id; if
            // the tenant has no ranges, FirstOrDefault yields 0 as the range.
            vm.Definition = SOMSightPlanModularityService.GetPlansDefinition(tenant.Id
                , paymentTimeCicle ?? PaymentTimeCycle.Yearly
                , planRange ?? vm.Ranges.Select(r => r.Id).FirstOrDefault()
                , language);

            return this.PartialView("_OurPlans", vm);
        }
    }
}

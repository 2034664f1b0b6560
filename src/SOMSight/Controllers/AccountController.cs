/*
 * Handles the account pages of one tenant. Before anyone signs in, the tenant is known only from
 * the visitor data returned by Session.GetDataWithOutLogin. Its id scopes sign-in, registration
 * and e-mail lookup, and its name fills the mail texts. A successful sign-in stores a UserSession
 * built from the UserDTO plus that visitor data, which later requests read back through
 * Session.GetCurrentUser. Forms with country and state lists pass through FillListsAsync on every
 * return, because select lists are not posted back. Mails are rendered from Razor templates by
 * SendAsync, with links built by AbsoluteUrl on the visitor's host.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using AutoMapper;
using ISOMSightServices;
using ISOMSightServices.Users;
using Microsoft.AspNet.Identity;
using SOMSight.Models;
using SOMSight.Models.Account;
using SOMSight.Utils.Extensions;
using SOMSightModels.Email;
using SOMSightModels.Shared;
using SOMSight.Utils.Helpers;
using SOMSightModels.Users;
using SOMSightModels.Utils;

namespace SOMSight.Controllers
{
    /// <summary>
    /// Sign-in and sign-out of the tenant's users, registration, password reset, profile and settings
    /// </summary>
    public class AccountController : BaseController
    {
        private readonly IUserService userService;
        private readonly ITenantService tenantService;
        private readonly ICountryService countryService;
        private readonly IStatesService statesService;
        private readonly IEmailService emailService;
        private readonly IConfigUtility configUtility;
        /// <summary>
        /// A concrete class rather than an interface, injected like the services.
        /// </summary>
        private readonly ModularityUtility modularityUtility;

        /// <summary>
        /// Controllers are created through the Unity resolver installed in Application_Start, which
        /// supplies these arguments.
        /// </summary>
        public AccountController(IUserService pUserService, ITenantService pTenantService, ICountryService pCountryService, IStatesService pStatesService,
                                 IEmailService pEmailService, IConfigUtility pConfigUtility, ModularityUtility pModularityUtility)
        {
            userService = pUserService;
            tenantService = pTenantService;
            countryService = pCountryService;
            statesService = pStatesService;
            emailService = pEmailService;
            configUtility = pConfigUtility;
            modularityUtility = pModularityUtility;
        }

        [HttpGet]
        public ActionResult Login(string returnUrl)
        {
            ViewBag.ReturnUrl = returnUrl;
            return View(new LoginVM());
        }

        /// <summary>
        /// Signs a user of this tenant in and fills the session the filters read: administrators go to
        /// AdminHome, companies to MyBoard with their module menu
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Login(LoginVM pModel, string returnUrl)
        {
            // The returnUrl is put back in ViewBag so a redisplayed form still carries it.
            ViewBag.ReturnUrl = returnUrl;
            if (!ModelState.IsValid)
                return View(pModel);

            // Only the visitor's TenantId limits the password check, so the same e-mail registered
            // under another tenant does not match here.
            var _visitor = Session.GetDataWithOutLogin();
            var _user = await userService.PasswordSignInAsync(pModel.Email, pModel.Password, _visitor.TenantId);
            // A null user covers every failed sign-in. It produces one translated message under
            // the empty key, which shows as a summary error rather than a field error.
            if (_user == null)
            {
                AddModelErrors(string.Empty, TranslatorHelper.TranslateTextByIdentifier("invalid_login_text"));
                return View(pModel);
            }

            // The tenant's subdomain, name and skin are copied from the visitor data onto the
            // mapped session user before it is stored.
            var _userSession = Mapper.Map<UserDTO, UserSession>(_user);
            _userSession.TenantSubdomain = _visitor.TenantSubdomain;
            _userSession.TenantName = _visitor.TenantName;
            _userSession.TenantSkin = _visitor.TenantSkin;
            Session.SetCurrentUser(_userSession);
            // Only company users with a plan get the module menu. Earlier modularity info is
            // removed before the new set is stored. The new set is built from the user's campaign,
            // country, plan, tenant and site root path.
            if (_userSession.UserRole == RolesDef.Company && _userSession.UserPlan != null)
            {
                modularityUtility.RemoveModularitySessionInfo();
                Session.SetCurrentUserModularity(await modularityUtility.GetModularitySessionAsync(_userSession.Id, _userSession.CampaignId, _userSession.CountryId, _userSession.UserPlan.Id, _userSession.TenantId, Server.MapPath("~/"), _visitor.TenantSubdomain));
            }

            // Only a local returnUrl is followed. A null or empty value, or an address on another
            // host, falls through to the role's home: MyBoard for Company, AdminHome for every
            // other role.
            if (Url.IsLocalUrl(returnUrl))
                return Redirect(returnUrl);

            return _userSession.UserRole == RolesDef.Company ? RedirectToAction("Index", "MyBoard") : RedirectToAction("Index", "AdminHome");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult LogOff()
        {
            // The posted form and the plain GET link both end in LogOffGet.
            return LogOffGet();
        }

        /// <summary>
        /// Signs out and clears the session
        /// </summary>
        public ActionResult LogOffGet()
        {
            // The user is cleared explicitly because Session.Abandon removes the session only at
            // the end of the request. Clearing it first means the rest of this request already
            // sees no user.
            userService.SignOut(DefaultAuthenticationTypes.ApplicationCookie);
            Session.SetCurrentUser(null);
            Session.Abandon();
            return RedirectToAction("Login");
        }
    
        /// <summary>
        /// The sign-up form of a company, with the plan chosen before (if any)
        /// </summary>
        [HttpGet]
        public async Task<ActionResult> Register(int? pSOMSightPlanId, PaymentTimeCycle? pPaymentTimeCycle, int? pPlanRange)
        {
            // The chosen plan arrives as optional query values and is kept in the model.
            // IsCorporate starts true. The state list follows the model's CountryId and is empty
            // when there is none.
            var _model = new RegisterVM { SOMSightPlanId = pSOMSightPlanId, PaymentTimeCycle = pPaymentTimeCycle, PlanRange = pPlanRange, IsCorporate = true };
            return View(await FillListsAsync(_model, _model.CountryId));
        }

        /// <summary>
        /// Creates the company user in this tenant, sends the welcome mail and signs the user in
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Register(RegisterVM pModel)
        {
            var _visitor = Session.GetDataWithOutLogin();
            if (ModelState.IsValid)
            {
                // Only the tenant id is added to the mapped DTO. The password goes to Register as
                // a separate argument.
                var _user = Mapper.Map<RegisterVM, UserDTO>(pModel);
                _user.TenantId = _visitor.TenantId;
                var _result = (await userService.Register(_user, pModel.Password, false)).RegisterResult;
                if (_result.Succeeded)
                {
                    var _email = new RegisterEmailVM
                    {
                        To = pModel.Email,
                        Subject = string.Format(TranslatorHelper.TranslateTextByIdentifier("register_email_subject_text"), _visitor.TenantName),
                        CompanyName = pModel.CompanyName,
                        IntroduceText = string.Format(TranslatorHelper.TranslateTextByIdentifier("register_email_introduce_text"), _visitor.TenantName),
                        UrlSrcLink = AbsoluteUrl("Login", null),
                        FinalText = TranslatorHelper.TranslateTextByIdentifier("register_email_final_text"),
                        RegardsText = TranslatorHelper.TranslateTextByIdentifier("email_regards_text")
                    };
                    // The welcome mail is awaited before sign-in, so a send failure stops the
                    // request before the user is signed in.
                    await SendAsync(_email.To, _email.Subject, "RegisterEmailTemplate", _email, _visitor.TenantId);
                    // Login is called as a plain method with a null returnUrl, so the new user
                    // lands on the role's home page. The anti-forgery check does not run again,
                    // and the ModelState that Login tests is this request's, which was valid.
                    return await Login(new LoginVM { Email = pModel.Email, Password = pModel.Password }, null);
                }
                // Each registration error is added under the empty key before the form is shown
                // again.
                foreach (var _error in _result.Errors)
                    AddModelErrors(string.Empty, _error);
            }
            // The select lists are rebuilt for the redisplay, using the states of the posted
            // country.
            return View(await FillListsAsync(pModel, pModel.CountryId));
        }

        /// <summary>
        /// The state list of a country, for the forms that choose one
        /// </summary>
        public async Task<PartialViewResult> States(int? pCountryId)
        {
            // A missing country id gives an empty list rather than an error.
            return PartialView("_states", await GetStatesAsync(pCountryId));
        }

        [HttpGet]
        public ActionResult ForgotPassword()
        {
            return View(new ForgotPasswordViewModel());
        }

        /// <summary>
        /// Mails a link to reset the password to the user of that e-mail in this tenant; the answer is the same
        /// whether or not the e-mail is known
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> ForgotPassword(ForgotPasswordViewModel pModel)
        {
            if (!ModelState.IsValid)
                return View(pModel);

            var _visitor = Session.GetDataWithOutLogin();
            // The lookup is limited to this tenant, so an e-mail registered only under another
            // tenant gets no mail.
            var _user = await userService.GetbyEmailAsync(pModel.Email, _visitor.TenantId);
            if (_user != null)
            {
                // The reset token is generated here and travels in the link's query as pCode, next
                // to pUserId. These are the parameter names the GET ResetPassword binds into the
                // form.
                var _email = new ResetPasswordEmailVM
                {
                    To = _user.Email,
                    Subject = TranslatorHelper.TranslateTextByIdentifier("reset_password_email_subject_text"),
                    TitleHeader = TranslatorHelper.TranslateTextByIdentifier("reset_password_title_text"),
                    IntroduceText = string.Format(TranslatorHelper.TranslateTextByIdentifier("reset_password_email_introduce_text"), _visitor.TenantName),
                    ButtonText = TranslatorHelper.TranslateTextByIdentifier("reset_password_button_text"),
                    FinalText = TranslatorHelper.TranslateTextByIdentifier("reset_password_email_final_text"),
                    RegardsText = TranslatorHelper.TranslateTextByIdentifier("email_regards_text"),
                    CallBackUrl = AbsoluteUrl("ResetPassword", new { pUserId = _user.Id, pCode = await userService.GeneratePasswordResetTokenAsync(_user.Id) })
                };
                await SendAsync(_email.To, _email.Subject, "ResetPasswordEmailTemplate", _email, _visitor.TenantId);
            }
            // Known and unknown addresses get this same message, so the page does not reveal which
            // e-mails exist.
            return View("Message", new GenericMessageVM { MessageText = TranslatorHelper.TranslateTextByIdentifier("forgot_password_sent_text") });
        }

        [HttpGet]
        public ActionResult ResetPassword(Guid pUserId, string pCode)
        {
            // The user id and token from the mailed link are carried in the form so the post can
            // send them back.
            return View(new ResetPasswordViewModel { UserId = pUserId, Code = pCode });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> ResetPassword(ResetPasswordViewModel pModel)
        {
            if (ModelState.IsValid)
            {
                // The service checks the token against the user. Any failure shows one translated
                // text, and the result's own errors are not displayed.
                var _result = await userService.ResetPasswordAsync(pModel.UserId, pModel.Code, pModel.Password);
                if (_result.Succeeded)
                    return View("Message", new GenericMessageVM { MessageText = TranslatorHelper.TranslateTextByIdentifier("reset_password_done_text") });

                AddModelErrors(string.Empty, TranslatorHelper.TranslateTextByIdentifier("reset_password_invalid_text"));
            }
            return View(pModel);
        }

        [HttpGet]
        [AdminAuthFilter]
        public async Task<ActionResult> EditProfile()
        {
            // Loads the record of the signed-in user by the session user's id, then fills the
            // lists for that record's country.
            var _model = Mapper.Map<UserDTO, EditProfileVM>(await userService.GetbyUserIdAsync(Session.GetCurrentUser().Id));
            return View(await FillListsAsync(_model, _model.CountryId));
        }

        /// <summary>
        /// Saves the signed-in user's profile (the e-mail stays as it is)
        /// </summary>
        [HttpPost]
        [AdminAuthFilter]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> EditProfile(EditProfileVM pModel)
        {
            var _userSession = Session.GetCurrentUser();
            var _user = await userService.GetbyUserIdAsync(_userSession.Id);
            // The stored e-mail replaces the posted one, so the profile form cannot change it.
            pModel.Email = _user.Email;
            if (ModelState.IsValid)
            {
                // Mapper.Map with a destination writes the form onto the stored UserDTO, so
                // members the form does not map keep their stored values.
                await userService.UpdateUserAsync(Mapper.Map(pModel, _user));
                // Only CompanyName is changed on the session user; its other fields stay as they
                // were at sign-in.
                _userSession.CompanyName = pModel.CompanyName;
                ViewBag.Message = TranslatorHelper.TranslateTextByIdentifier("profile_saved_text");
            }
            // The form is shown again whether or not it was saved; the success text appears only
            // after a save.
            return View(await FillListsAsync(pModel, pModel.CountryId));
        }

        /// <summary>
        /// The signed-in user's account: company, contact, consultant, subscription and promotion
        /// </summary>
        [HttpGet]
        [AdminAuthFilter]
        public async Task<ActionResult> Settings()
        {
            var _userSession = Session.GetCurrentUser();
            var _user = await userService.GetbyUserIdAsync(_userSession.Id);
            // Company, contact and subscription date come from the stored record. The promotion
            // fields come from the session user, and the consultant fields from configuration.
            // Concatenation treats a null name part as empty, so a missing last name leaves a
            // trailing space. HasPaypalPlan is true whenever any agreement code is stored.
            return View(new SettingsVM
            {
                CompanyName = _user.CompanyName,
                Contact = _user.ContactName + " " + _user.ContactLastName,
                AssignedConsultant = configUtility.GetAssignedConsultant(),
                ConsultantEmail = configUtility.GetConsultantEmail(),
                SubscriptionDate = _user.CreatedDate,
                HasPromotionalCode = _userSession.HasPromotionalCode,
                PromotionalCodeRemainingDays = _userSession.RemainingPromoDays,
                HasPaypalPlan = _user.PaypalBillingAgreementCode != null,
                PaypalBillingAgreementCode = _user.PaypalBillingAgreementCode
            });
        }

        /// <summary>
        /// Only RegisterVM and EditProfileVM receive the lists. Any other model comes back
        /// unchanged, although both lists are still loaded.
        /// </summary>
        private async Task<T> FillListsAsync<T>(T pModel, int? pCountryId) where T : class
        {
            // The country whose Id equals pCountryId is preselected; null selects none.
            var _countries = new SelectList(countryService.GetAllCountries(), "Id", "CountryName", pCountryId);
            var _states = await GetStatesAsync(pCountryId);
            var _register = pModel as RegisterVM;
            var _profile = pModel as EditProfileVM;
            if (_register != null) { _register.CountryList = _countries; _register.StatesList = _states; }
            if (_profile != null) { _profile.CountryList = _countries; _profile.StatesList = _states; }
            return pModel;
        }

        private async Task<SelectList> GetStatesAsync(int? pCountryId)
        {
            // Without a country id, the list is built from an empty StatesDTO array and the states
            // service is not called.
            return new SelectList(pCountryId.HasValue ? await statesService.GetStatesByCountryIdAsync(pCountryId.Value) : new SOMSightModels.StatesDTO[0], "Id", "Name");
        }

        /// <summary>
        /// The address of an action of this controller on the host the visitor used (behind nginx Request.Url
        /// names the server, not the tenant's host)
        /// </summary>
        private string AbsoluteUrl(string pAction, object pRouteValues)
        {
            // Url.Action with a host name yields an absolute address. The Host header is cut at
            // the first colon, so portal:8080 gives portal and the link uses the scheme's default
            // port.
            return Url.Action(pAction, "Account", new System.Web.Routing.RouteValueDictionary(pRouteValues), Request.Url.Scheme, Request.Headers["Host"].Split(':')[0]);
        }

        /// <summary>
        /// Sends the mail rendered from the template view with the tenant's administration address
        /// </summary>
        private Task SendAsync(string pTo, string pSubject, string pTemplate, object pModel, Guid pTenantId)
        {
            // The body is the template view rendered to a string with the given model. The mail is
            // sent through the tenant's TENANT_ADMINISTRATION account.
            var _email = new Email { EmailTo = pTo, Subject = pSubject, Body = RenderRazorViewToString(pTemplate, pModel), TenantId = pTenantId };
            return emailService.SendEmailAsync(_email, pTenantId, EmailAccountConfigurationType.TENANT_ADMINISTRATION);
        }
    }
}

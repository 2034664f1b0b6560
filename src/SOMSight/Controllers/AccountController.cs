using System.Threading.Tasks;
using System.Web.Mvc;
using AutoMapper;
using ISOMSightServices;
using ISOMSightServices.Users;
using Microsoft.AspNet.Identity;
using SOMSight.Models;
using SOMSight.Models.Account;
using SOMSight.Utils.Extensions;
using SOMSight.Utils.Helpers;
using SOMSightModels.Users;

namespace SOMSight.Controllers
{
    /// <summary>
    /// Sign-in and sign-out of the tenant's users
    /// </summary>
    public class AccountController : BaseController
    {
        private readonly IUserService userService;
        private readonly ITenantService tenantService;
        private readonly ModularityUtility modularityUtility;

        public AccountController(IUserService pUserService, ITenantService pTenantService, ModularityUtility pModularityUtility)
        {
            userService = pUserService;
            tenantService = pTenantService;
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
            ViewBag.ReturnUrl = returnUrl;
            if (!ModelState.IsValid)
                return View(pModel);

            var _visitor = Session.GetDataWithOutLogin();
            var _user = await userService.PasswordSignInAsync(pModel.Email, pModel.Password, _visitor.TenantId);
            if (_user == null)
            {
                AddModelErrors(string.Empty, TranslatorHelper.TranslateTextByIdentifier("invalid_login_text"));
                return View(pModel);
            }

            var _userSession = Mapper.Map<UserDTO, UserSession>(_user);
            _userSession.TenantSubdomain = _visitor.TenantSubdomain;
            _userSession.TenantName = _visitor.TenantName;
            _userSession.TenantSkin = _visitor.TenantSkin;
            Session.SetCurrentUser(_userSession);
            if (_userSession.UserRole == RolesDef.Company && _userSession.UserPlan != null)
            {
                modularityUtility.RemoveModularitySessionInfo();
                Session.SetCurrentUserModularity(await modularityUtility.GetModularitySessionAsync(_userSession.Id, _userSession.CampaignId, _userSession.CountryId, _userSession.UserPlan.Id, _userSession.TenantId, Server.MapPath("~/"), _visitor.TenantSubdomain));
            }

            if (Url.IsLocalUrl(returnUrl))
                return Redirect(returnUrl);

            return _userSession.UserRole == RolesDef.Company ? RedirectToAction("Index", "MyBoard") : RedirectToAction("Index", "AdminHome");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult LogOff()
        {
            return LogOffGet();
        }

        /// <summary>
        /// Signs out and clears the session
        /// </summary>
        public ActionResult LogOffGet()
        {
            userService.SignOut(DefaultAuthenticationTypes.ApplicationCookie);
            Session.SetCurrentUser(null);
            Session.Abandon();
            return RedirectToAction("Login");
        }
    }
}

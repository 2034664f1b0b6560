/*
 * Lets an administrator or consultant choose the tenant to work in. The index page renders a radio
 * list of every tenant from the tenant service. The posted choice is looked up again, stored in
 * session, and followed by a redirect back to where the user came from.
 */
using AutoMapper;
using Microsoft.Owin.Security;
using SOMSight.Models;
using SOMSight.Models.Account;
using SOMSight.Models.Languages;
using SOMSight.Models.Tenant;
using SOMSight.Utils.Extensions;
using SOMSight.Utils.Helpers;
using SOMSightModels.Shared;
using SOMSightModels.Translator;
using SOMSightServices.Files;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ISOMSightServices;
using SOMSightModels.Tenant;
using SOMSightModels;

namespace SOMSight.Controllers
{
    public class AdminChooseATenantController : BaseController
    {
        private readonly ITenantService tenantService;

        public AdminChooseATenantController(ITenantService pTenantService)
        {
            tenantService = pTenantService;
        }

        [AdminAuthFilter("Administrator", "Consultant", "Consultant Advanced")]
        public ActionResult Index(string redirectUrl = "")
        {
            // The URL is kept in ViewBag so the page can post it back to SetSelectedTenantId
            // together with the chosen tenant.
            ViewBag.RedirectUrl = redirectUrl;
            return View();
        }

        [AdminAuthFilter("Administrator", "Consultant", "Consultant Advanced")]
        public async Task<PartialViewResult> GetTenantRadioButtonList(int? pSelectedTenantId, bool pShowAllOption = false)
        {
            var _model = new AdminChooseATenantVM();
            var _tenantsVM = Mapper.Map<IEnumerable<TenantDTO>, IEnumerable<TenantVM>>(await tenantService.GetAllAsync());
            _model.Tenants = _tenantsVM;
            _model.ShowAllOption = pShowAllOption;
            return PartialView("_GetTenantRadioButtonList", _model);
        }

        [HttpPost]
        [AdminAuthFilter("Administrator", "Consultant", "Consultant Advanced")]
        public ActionResult SetSelectedTenantId(Guid? optTenant, string redirectUrl)
        {
            // A missing or empty Guid, or an Id that matches no tenant, leaves the session's
            // current selection unchanged.
            if (optTenant != null && optTenant != Guid.Empty)
            {
                var _tenant = tenantService.GetTenantById(optTenant.Value);
                if (_tenant != null)
                {
                    Session.SetAdminSelectedTenant(_tenant);
                }
            }

            // Only a local URL is followed. An empty value, or one pointing to another host, falls
            // back to /AdminHome, so the posted value cannot send the user off the site.
            return Redirect(string.IsNullOrEmpty(redirectUrl) || !Url.IsLocalUrl(redirectUrl) ? "/AdminHome" : redirectUrl);
        }
           
     
    }
}

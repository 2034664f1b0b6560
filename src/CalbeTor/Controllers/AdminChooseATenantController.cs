using AutoMapper;
using Microsoft.Owin.Security;
using CalbeTor.Models;
using CalbeTor.Models.Account;
using CalbeTor.Models.Languages;
using CalbeTor.Models.Tenant;
using CalbeTor.Utils.Extensions;
using CalbeTor.Utils.Helpers;
using CalbeTorModels.Languages.Parameters;
using CalbeTorModels.Shared;
using CalbeTorModels.Shared.Parameters;
using CalbeTorModels.Translator;
using CalbeTorServices.Files;
using MitaTroServices.Contracts;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ICalbeTorServices;
using CalbeTorModels.Tenant;
using CalbeTorModels;

namespace CalbeTor.Controllers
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
            base.ViewBag.RedirectUrl = redirectUrl;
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
            if (optTenant != null && optTenant != Guid.Empty)
            {
                var _tenant = tenantService.GetTenantById(optTenant.Value);
                if (_tenant != null)
                {
                    SessionExtensions.SetAdminSelectedTenant(Session, _tenant);
                }
            }

            return Redirect(string.IsNullOrEmpty(redirectUrl) || !Url.IsLocalUrl(redirectUrl) ? "/AdminHome" : redirectUrl);
        }
           
     
    }
}

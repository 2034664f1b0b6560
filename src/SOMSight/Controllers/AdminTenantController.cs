/*
 * Serves the tenant administration screens: a paged tenant grid, add and edit forms, and upload
 * and display of tenant logos, favicon and per-module images. Form actions map view models to DTOs
 * with AutoMapper and pass them to the tenant service, along with the session user's id on writes.
 * Image actions work through the local file storage service, always rooted at the application's
 * physical root from Server.MapPath("~/"). Upload actions check the file extension first, then
 * save, and answer a JSON object whose `result` is one of the upload result constants. Every
 * action sits behind the class-level multitenant admin filter, and most also carry their own role
 * list.
 */
using AutoMapper;
using ISOMSightServices;
using ISOMSightServices.Files;
using SOMSight.Models;
using SOMSight.Models.Tenant;
using SOMSight.Utils.Extensions;
using SOMSight.Utils.Helpers;
using SOMSightModels;
using SOMSightModels.Tenant;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    [MultitenantAdminFilter]
    public class AdminTenantController : BaseController
    {

        #region variables
        /// <summary>
        /// Tenant lookups, paging, counting, creation and updates all go through this service.
        /// </summary>
        private readonly ITenantService tenantService;
        /// <summary>
        /// Builds the URLs and paths of tenant and module images and saves uploaded images, each
        /// time given the tenant and the application's physical root.
        /// </summary>
        private readonly IFileManagerLocalStorageService fileManagerLocalStorageService;
        private readonly IModuleService moduleService;

        /// <summary>
        /// Sent back as `result` by the upload actions so the client can tell success (1), a wrong
        /// extension (2) and any other failure (3) apart; a missing file also yields 3.
        /// </summary>
        private const int UploadResultOk = 1;
        private const int UploadResultInvalidFile = 2;
        private const int UploadResultError = 3;
        #endregion

        #region Constructor
        public AdminTenantController(ITenantService pTenantService,
                                     IFileManagerLocalStorageService pFileManagerLocalStorageService, IModuleService pModuleService)
        {
            tenantService = pTenantService;
            fileManagerLocalStorageService = pFileManagerLocalStorageService;
            moduleService = pModuleService;
        }
        #endregion

        #region Methods

        #region Actions   
        [AdminAuthFilter(roles: new String[] { "Administrator", "Consultant", "Tenant Administrator" })]
        public async Task<ActionResult> Index()
        {
            return View();
        }

        [HttpPost]
        [AdminAuthFilter(roles: new String[] { "Administrator", "Tenant Administrator", "Consultant" })]
        public async Task<PartialViewResult> GridListCallBack(int? pPage, int? pPageSize, FilterTenantVM pFilterModel)
        {
            // Missing paging values fall back to page 1 and 50 rows, so a request with pPage null
            // and pPageSize 20 asks for page 1 with 20 rows.
            var _pageNumber = pPage ?? 1;
            var _pageSize = pPageSize ?? 50;
            var _model = new TenantsGridVM();

            // The same mapped filter feeds both the page query and the total count, so the count
            // describes the filtered rows and not the whole table.
            var _filterModel = Mapper.Map<FilterTenantVM, FilterTenantDTO>(pFilterModel);

            var data = await tenantService.GetAllAsync(_filterModel, _pageNumber, _pageSize);

            var ListTenant = Mapper.Map<IEnumerable<TenantDTO>, List<TenantsGridVMVMDetail>>(data);

            _model.PageSettings = new NSPageSettings();
            _model.PageSettings.page = _pageNumber;
            _model.PageSettings.size = _pageSize;
            _model.Details = ListTenant;
            // dataItems is the total across all pages; together with page and size the grid can
            // work out the page count, e.g. 120 items at 50 per page gives 3 pages.
            _model.PageSettings.dataItems = await tenantService.GetAllNumberOfItemsAsync(_filterModel);

            return PartialView("_tenantsGrid", _model);
        }

        [HttpGet]
        [AdminAuthFilter(roles: new String[] { "Administrator", "Tenant Administrator" })]
        public async Task<PartialViewResult> Edit(Guid pId)
        {
            // A tenant id that finds nothing shows a message partial instead of the edit form.
            var _data = await tenantService.GetTenantByIdAsync(pId);
            if (_data != null)
            {
                var _model = Mapper.Map<TenantDTO, EditTenantVM>(_data);
                return PartialView("_edit", _model);
            }
            else
            {
                return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The Tenant was not found" });
            }
        }

        [HttpPost]
        [AdminAuthFilter(roles: new String[] { "Administrator", "Tenant Administrator" })]
        public async Task<ActionResult> Edit(EditTenantVM pModel)
        {
            // On validation errors the form is shown again with the posted values and messages,
            // and no update reaches the service.
            if (!ModelState.IsValid)
            {
                return PartialView("_edit", pModel);
            }
            // The current session user's id goes to UpdateTenant together with the mapped tenant.
            var userSession = Session.GetCurrentUser();
            await tenantService.UpdateTenant(Mapper.Map<EditTenantVM, TenantDTO>(pModel), userSession.Id);
            return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The Tenant was updated successfully" });
        }

        [HttpGet]
        [AdminAuthFilter(roles: new String[] { "Administrator", "Tenant Administrator" })]
        public async Task<ActionResult> UpdateTenantImages(Guid pId)
        {
            var _data = await tenantService.GetTenantByIdAsync(pId);
            // Stops early with a message so the image lookups below never run with a null tenant.
            if (_data == null)
                return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The Tenant was not found" });

            var _model = new EditTenantImages();
            // Each image URL is resolved from the tenant id, the physical root and the tenant
            // subdomain; the three lookups run one after another.
            _model.TenantPrimaryImageUrl = await fileManagerLocalStorageService.GetTenantMainLogoUrlAsync(_data.Id, Server.MapPath("~/"), _data.TenantSubdomain);
            _model.TenantSecundaryImageUrl = await fileManagerLocalStorageService.GetTenantSecondaryLogoUrlAsync(_data.Id, Server.MapPath("~/"), _data.TenantSubdomain);
            _model.TenantFaviconImageUrl = await fileManagerLocalStorageService.GetTenantFaviconUrlAsync(_data.Id, Server.MapPath("~/"), _data.TenantSubdomain);

            return PartialView("_images", _model);
        }

        [HttpPost]
        [AdminAuthFilter(roles: new String[] { "Administrator", "Tenant Administrator" })]
        public async Task<JsonResult> UploadMainLogo(Guid pSelectedTenantId, HttpPostedFileBase file)
        {
            // With no file posted, control falls through to the final return and the client gets
            // the error code 3.
            if (file != null)
            {
                string[] extensions = { ".png" };

                // The extension is lowercased before the check, so "LOGO.PNG" is accepted while
                // "logo.jpg" gets code 2 before storage is touched.
                string extension = Path.GetExtension(file.FileName).ToLower();
                if (!extensions.Contains(extension))
                {
                    return Json(new { result = UploadResultInvalidFile }, JsonRequestBehavior.AllowGet);
                }

                // Any exception while saving is turned into code 3 instead of reaching the client
                // as an error page.
                try
                {
                    // The posted file is converted into the storage service's DTO before it is
                    // saved as the tenant's main logo.
                    await fileManagerLocalStorageService.SaveTenantMainLogoAsync(pSelectedTenantId, Server.MapPath("~/"), ConvertHttpPostedFileToDTO(file));

                    return Json(new { result = UploadResultOk }, JsonRequestBehavior.AllowGet);
                }
                catch (Exception _ex)
                {
                    return Json(new { result = UploadResultError }, JsonRequestBehavior.AllowGet);
                }                
            }
            return Json(new { result = UploadResultError }, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [AdminAuthFilter(roles: new String[] { "Administrator", "Tenant Administrator" })]
        public async Task<JsonResult> UploadFavicon(Guid pSelectedTenantId, HttpPostedFileBase file)
        {
            if (file != null)
            {
                // Only .ico files pass as a favicon; anything else returns code 2.
                string[] extensions = { ".ico" };

                string extension = Path.GetExtension(file.FileName).ToLower();
                if (!extensions.Contains(extension))
                {
                    return Json(new { result = UploadResultInvalidFile }, JsonRequestBehavior.AllowGet);
                }

                try
                {
                    // Same flow as UploadMainLogo but saved as the tenant favicon.
                    await fileManagerLocalStorageService.SaveTenantFaviconAsync(pSelectedTenantId, Server.MapPath("~/"), ConvertHttpPostedFileToDTO(file));

                    return Json(new { result = UploadResultOk }, JsonRequestBehavior.AllowGet);
                }
                catch (Exception _ex)
                {
                    return Json(new { result = UploadResultError }, JsonRequestBehavior.AllowGet);
                }                
            }
            return Json(new { result = UploadResultError }, JsonRequestBehavior.AllowGet);
        }



        [HttpGet]
        [AdminAuthFilter(roles: new String[] { "Administrator" })]
        public ActionResult Add()
        {
            var _model = new AddTenantVM();
            return PartialView("_add", _model);
        }

        /// <summary>
        /// Only this POST also requires an anti-forgery token in the request.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter(roles: new String[] { "Administrator" })]
        public async Task<ActionResult> Add(AddTenantVM pModel)
        {
            var userSession = Session.GetCurrentUser();

            // Invalid input redisplays the add form with its messages; nothing is created.
            if (!ModelState.IsValid)
            {
                return PartialView("_add", pModel);
            }

            // The new tenant is created with the session user's id passed alongside the mapped
            // DTO.
            await tenantService.CreateAsync(Mapper.Map<AddTenantVM, TenantDTO>(pModel), userSession.Id);
            return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The Tenant was created successfully" });

        }

        #endregion
        /// <summary>
        /// Carries no role list of its own; it only re-renders the filter partial with the posted
        /// filter values.
        /// </summary>
        [HttpPost]
        public PartialViewResult Filter(FilterTenantVM pFilterModel)
        {
            return PartialView("_filter", pFilterModel);
        }
        #endregion

        [HttpGet]
        [AdminAuthFilter(roles: new String[] { "Administrator", "Tenant Administrator" })]
        public async Task<ActionResult> UpdateModuleImages(Guid pId)
        {
            var _data = await tenantService.GetTenantByIdAsync(pId);
            // All modules of the tenant are listed, and each one below gets its image path from
            // its own awaited call, so the lookups run in sequence.
            var _modules = (await moduleService.GetAllByTenantIdAsync(_data.Id)).ToList();

            var _model = new EditModuleImages();

            var _ModuleImageList = new List<ModuleImage>();

            foreach (var item in _modules)
            {
                var _img = await fileManagerLocalStorageService.GetTenantModuleLogoPathAsync(_data.Id, item.Id, Server.MapPath("~/"), _data.TenantSubdomain);
                // Each row pairs the module id and its translation text identifier with the image
                // path found for it.
                var _moduleImage = new ModuleImage
                {
                    Id = item.Id,
                    TraslatorAdministrator_NameTextIdent = item.TraslatorAdministrator_NameTextIdent,
                    ImageName = _img,
                };

                _ModuleImageList.Add(_moduleImage);
            }

            _model.ModuleImageList = _ModuleImageList;
            return PartialView("_moduleImages", _model);
        }

        [HttpPost]
        [AdminAuthFilter(roles: new String[] { "Administrator", "Tenant Administrator" })]
        public async Task<JsonResult> UploadModuleImage(Guid pSelectedTenantId, HttpPostedFileBase file, Int32 pModuleId)
        {
            if (file != null)
            {
                // Module images, like the main logo, accept only .png.
                string[] extensions = { ".png" };

                string extension = Path.GetExtension(file.FileName).ToLower();
                if (!extensions.Contains(extension))
                {
                    return Json(new { result = UploadResultInvalidFile }, JsonRequestBehavior.AllowGet);
                }

                try
                {
                    // The module id is passed so the image is saved for that module of the
                    // selected tenant.
                    await fileManagerLocalStorageService.SaveModuleImageAsync(pSelectedTenantId, Server.MapPath("~/"), ConvertHttpPostedFileToDTO(file), pModuleId);
                    return Json(new { result = UploadResultOk }, JsonRequestBehavior.AllowGet);
                }
                catch (Exception _ex)
                {
                    return Json(new { result = UploadResultError }, JsonRequestBehavior.AllowGet);
                }
            }
            return Json(new { result = UploadResultError }, JsonRequestBehavior.AllowGet);
        }
    }
}

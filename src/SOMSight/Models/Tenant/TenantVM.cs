/*
 * Declares the tenant administration view models: a tenant picker, module and tenant image
 * editors, and the filter, grid and row types for the tenant list. Every type only carries data.
 * The grid follows a Columns, Details and PageSettings layout, and the filter inherits
 * GenericFilterVM.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

using SOMSightModels;
using SOMSightModels.Payment;
using SOMSightModels.Tenant;
using SOMSight.Utils.Helpers;

namespace SOMSight.Models.Tenant
{
    public class AdminChooseATenantVM
    {
        public IEnumerable<TenantVM> Tenants { get; set; }
        /// <summary>
        /// A flag for the picker; what an all-tenants choice does is decided by the code that reads
        /// it.
        /// </summary>
        public bool ShowAllOption { get; set; }
    }

    #region EditModuleImages

    public class EditModuleImages
    {
        public List<ModuleImage> ModuleImageList { get; set; }
    }

    public class ModuleImage
    {
        public int Id { get; set; }
        public string TraslatorAdministrator_NameTextIdent { get; set; }
        public string ImageName { get; set; }
    }

    #endregion EditModuleImages

    public class EditTenantImages
    {
        public string TenantPrimaryImageUrl { get; set; }
        /// <summary>
        /// All three images are kept as URL strings; no image content or format is carried.
        /// </summary>
        public string TenantSecundaryImageUrl { get; set; }
        public string TenantFaviconImageUrl { get; set; }
    }

    public class FilterTenantVM : GenericFilterVM
    {
        [Display(Name = "Name")]
        public string Name { get; set; }

        [Display(Name = "Subdomain")]
        public string TenantSubdomain { get; set; }

        [Display(Name = "Contact Name")]
        public string TenantContactName { get; set; }

        /// <summary>
        /// The filter's properties reuse the grid detail's names and labels, such as
        /// TenantContactEmail1, so each filter field matches a grid column by name.
        /// </summary>
        [Display(Name = "Contact Email")]
        public string TenantContactEmail1 { get; set; }
    }

    public class TenantsGridVM
    {
        public TenantsGridVMVMDetail Columns { get; set; }
        public List<TenantsGridVMVMDetail> Details { get; set; }
        public NSPageSettings PageSettings { get; set; }
    }

    public class TenantsGridVMVMDetail
    {
        /// <summary>
        /// The tenant key is a Guid here, while the plan and range rows use int keys.
        /// </summary>
        public Guid Id { get; set; }

        [Display(Name = "Name")]
        public string Name { get; set; }

        [Display(Name = "Description")]
        public string Description { get; set; }

        [Display(Name = "Subdomain")]
        public string TenantSubdomain { get; set; }

        [Display(Name = "Status")]
        public bool Status { get; set; }

        [Display(Name = "Contact Name")]
        public string TenantContactName { get; set; }

        [Display(Name = "Contact Email")]
        public string TenantContactEmail1 { get; set; }

        [Display(Name = "Contact Tel 1")]
        public string TenantContactTel1 { get; set; }

        [Display(Name = "Show Upgrade Option")]
        public bool ShowUpgradeOption { get; set; }
    }
}

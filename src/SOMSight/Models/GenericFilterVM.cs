/*
 * Base filter model that, when constructed, preselects the tenant stored in session, so every
 * derived filter starts with that tenant.
 */
using SOMSight.Utils;
using SOMSightModels.Tenant;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace SOMSight.Models
{
    public class GenericFilterVM
    {
        public GenericFilterVM()
        {
            // Needs a live request with a session, since it reads HttpContext.Current. With no
            // tenant stored, SelectedTenantId keeps its default value.
            var tenant = (TenantDTO)HttpContext.Current.Session[ConstantHelpers.SESSION.SELECTED_TENANT];
            if (tenant != null)
                SelectedTenantId = tenant.Id;
        }

        [Display(Name = "All tenants")]
        public bool AllTenant { get; set; }

        public Guid SelectedTenantId { get; set; }
    }
}

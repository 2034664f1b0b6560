/*
 * Shapes a campaign grid. CampaignsGridVM pairs one CampaignsGridVMDetail, held as Columns, with a
 * list of detail rows and page settings. Each detail carries a campaign's fields with Display
 * labels plus related tenant and plan objects.
 */
using SOMSight.Utils.Helpers;
using SOMSightModels;
using SOMSightModels.Tenant;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace SOMSight.Models.Campaign
{
    public class CampaignsGridVM
    {
        public CampaignsGridVMDetail Columns { get; set; }
        public List<CampaignsGridVMDetail> Details { get; set; }
        public NSPageSettings PageSettings { get; set; }
    }

    public class CampaignsGridVMDetail
    {

        public int Id { get; set; }

        [Display(Name = "Name")]
        public string Name { get; set; }

        [Display(Name = "Created By")]
        public string CreatedBy { get; set; }


        [Display(Name = "Updated By")]
        public string UpdatedBy { get; set; }

        [Display(Name = "Created Date")]
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// UpdatedDate and DefaultPlanTypeId are nullable and can hold null, while CreatedDate is a
        /// non-nullable DateTime and always holds a value.
        /// </summary>
        [Display(Name = "Updated Date")]
        public Nullable<DateTime> UpdatedDate { get; set; }

        [Display(Name = "Status")]
        public bool Status { get; set; }

        [Display(Name = "Default Campaign")]
        public bool IsDefaultCampaign { get; set; }

        [Display(Name = "Default Plan")]
        public Nullable<int> DefaultPlanTypeId { get; set; }


        [Display(Name = "Url Code")]
        public Guid? CampaingGuid { get; set; }

        /// <summary>
        /// Tenant and DefaultPlanType are virtual reference properties, separate from the
        /// DefaultPlanTypeId number above.
        /// </summary>
        public virtual TenantDTO Tenant { get; set; }
        public virtual SOMSightPlanDTO DefaultPlanType { get; set; }
    }

}

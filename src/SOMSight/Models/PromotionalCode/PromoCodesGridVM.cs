/*
 * Shapes a paged promo-code grid from a Columns instance of the row type, the list of row details,
 * and NSPageSettings. Each row keeps the plan id beside a Plan DTO and links a tenant DTO.
 */
using SOMSight.Utils.Helpers;
using SOMSightModels;
using SOMSightModels.Tenant;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Models.PromotionalCode
{
    public class PromoCodesGridVM
    {
        /// <summary>
        /// A single detail object of the same type as each row in Details.
        /// </summary>
        public PromoCodesGridVMDetail Columns { get; set; }
        public List<PromoCodesGridVMDetail> Details { get; set; }
        public NSPageSettings PageSettings { get; set; }
    }

    public class PromoCodesGridVMDetail
    {
        public long Id { get; set; }
        [Display(Name = "Code")]
        public string Code { get; set; }
        [Display(Name = "Promo days")]
        public int PromoDays { get; set; }
        [Display(Name = "Plan")]
        public int PlanId { get; set; }
        [Display(Name = "Status")]
        public bool Status { get; set; }
        [Display(Name = "Assigned To")]
        public string AssignedTo { get; set; }
        [Display(Name = "Assigned To Email")]
        public string AssignedToEmail { get; set; }
        /// <summary>
        /// ActivatedDate and EndPromoCodeDate are nullable and may be null, while CreatedDate
        /// always holds a date.
        /// </summary>
        [Display(Name = "Activated Date")]
        public DateTime? ActivatedDate { get; set; }
        [Display(Name = "Created Date")]
        public DateTime CreatedDate { get; set; }
        [Display(Name = "End Promo Date")]
        public DateTime? EndPromoCodeDate { get; set; }
        /// <summary>
        /// A plain int, so it reads 0 when not set.
        /// </summary>
        [Display(Name = "Remaining Days")]
        public int RemainingDays { get; set; }

        /// <summary>
        /// Both are virtual, and Plan sits beside the plain PlanId above.
        /// </summary>
        public virtual TenantDTO Tenant { get; set; }
        public virtual SOMSightPlanDTO Plan { get; set; }
    }
}

/*
 * Adds promo-code search criteria to the inherited GenericFilterVM fields: code, assignee name and
 * email, an optional plan with its select items, and two date ranges.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace SOMSight.Models.PromotionalCode
{
    public class FilterPromoCodesVM : GenericFilterVM
    {
        [Display(Name = "Code")]
        public string Code { get; set; }
        public string AssignedTo { get; set; }

        [Display(Name = "Company Email")]
        public string AssignedToMail { get; set; }

        [Display(Name = "Plan")]
        public int? PlanId { get; set; }
        public List<SelectListItem> PlanSelectListItem { get; set; }

        /// <summary>
        /// Each range is a From/To pair of nullable dates, so either bound may be left blank and
        /// bind to null.
        /// </summary>
        [Display(Name = "Activate Date From")]
        public DateTime? ActivatedDateInit { get; set; }

        [Display(Name = "Activate Date To")]
        public DateTime? ActivatedDateEnd { get; set; }

        [Display(Name = "End Promotional Date From")]
        public DateTime? EndPromoDateInit { get; set; }

        [Display(Name = "End Promotional Date To")]
        public DateTime? EndPromoDateEnd { get; set; }
    }
}

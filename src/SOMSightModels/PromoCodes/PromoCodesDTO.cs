/*
 * Promo code with its tenant, plan as id and SOMSightPlanDTO, status, creator and activator,
 * activation and end dates, and day counts.
 */
using System;
using PayPal.Api;
using SOMSightModels;

namespace SOMSightModels.PromoCodes
{
    public class PromoCodesDTO
    {
        public int PromoDays { get; set; }

        public SOMSightPlanDTO Plan { get; set; }

        /// <summary>
        /// A string here, whereas NS_TblPromoCodes.ActivatedBy holds a User object.
        /// </summary>
        public string ActivatedBy { get; set; }

        public string ActivatedByEmail { get; set; }

        public long Id { get; set; }
        public Guid TenantId { get; set; }
        public string Code { get; set; }
        public int PlanId { get; set; }
        public bool Status { get; set; }
        public Guid? ActivatedById { get; set; }
        public DateTime? ActivatedDate { get; set; }
        public DateTime? EndPromoCodeDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public Guid? CreatedById { get; set; }
        public int RemainingDays { get; set; }
    }
}

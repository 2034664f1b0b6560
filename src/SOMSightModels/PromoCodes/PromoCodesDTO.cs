using System;
using PayPal.Api;
using SOMSightModels;

namespace SOMSightModels.PromoCodes
{
    /// <summary>
    /// PromoCodesDTO
    /// </summary>
    public class PromoCodesDTO
    {
        public int PromoDays { get; set; }

        public SOMSightPlanDTO Plan { get; set; }

        public string ActivatedBy { get; set; }

        public string ActivatedByEmail { get; set; }
    }
}

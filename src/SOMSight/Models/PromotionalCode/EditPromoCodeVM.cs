/*
 * Identifies one promo code by its long id and carries its new status as a bool.
 */
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Models.PromotionalCode
{
    public class EditPromoCodeVM
    {
        [Required]
        public long Id { get; set; }

        [Display(Name = "Change promo code status")]
        public bool Status { get; set; }
    }
}

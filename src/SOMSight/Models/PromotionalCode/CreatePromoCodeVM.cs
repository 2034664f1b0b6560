/*
 * Holds the input for generating promotional codes: a prefix, promo days, a plan id with its
 * select items, and how many codes to create.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace SOMSight.Models.PromotionalCode
{
    public class CreatePromoCodeVM
    {
        /// <summary>
        /// Must be 5 to 7 letters, with no digits or spaces. "SPRING" passes, "SALE" is too short,
        /// and "SALE21" fails the pattern.
        /// </summary>
        [Required]
        [Display(Name = "Prefix*")]
        [StringLength(7, MinimumLength = 5, ErrorMessage = "The {0} must be between {2} and {1} characters long.")]
        [RegularExpression(@"^[a-zA-Z]+$",
         ErrorMessage = "Use letters only and no spaces please")]
        public string Code { get; set; }

        /// <summary>
        /// Accepts 1 to 360, and the error message reads "between 1 and 360".
        /// </summary>
        [Required]
        [Display(Name = "Promo Days*")]
        [Range(1, 360, ErrorMessage = "Please enter a valid number between {1} and {2}")]
        public int PromoDays { get; set; }

        [Display(Name = "Plan*")]
        public int PlanId { get; set; }
        public List<SelectListItem> PlanSelectListItem { get; set; }

        /// <summary>
        /// Accepts 1 to 50 codes.
        /// </summary>
        [Display(Name = "Amount of codes*")]
        [Range(1, 50, ErrorMessage = "Please enter a valid number between {1} and {2}")]
        public int AmountOfCodes { get; set; }
    }
}

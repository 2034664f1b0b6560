/*
 * Carries the single promotional code a user types. All of its translator attributes use the same
 * text identifier, with a length argument of 100 and a minimum of 7.
 */
using SOMSight.Utils.Extensions;

namespace SOMSight.Models.PromotionalCode
{
    public class PromoCodeEnterVM
    {
        [TranslatorRequired("promotional_code_modal_title_text")]
        [TranslatorDisplay("promotional_code_modal_title_text", true)]
        [TranslatorStringLength(100, "promotional_code_modal_title_text", MinimumLength = 7)]
        public string PromotionalCode { get; set; }
    }
}

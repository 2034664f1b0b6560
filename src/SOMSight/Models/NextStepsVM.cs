/*
 * Holds next-steps comments for one assessment summary id.
 */
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Models
{
    public class NextStepsVM
    {
        public int AssessmentSummaryId { get; set; }

        /// <summary>
        /// Required and capped at 200 characters, so a 201-character entry shows "Next Steps must
        /// have at most 200 characters".
        /// </summary>
        [Required(ErrorMessage = "Next Steps field is required")]
        [MaxLength(200, ErrorMessage = "Next Steps must have at most {1} characters")]
        public string NextStepsComments { get; set; }
    }
}

/*
 * Holds two integers, Id and AssessmentTypeId, with no behaviour.
 */
using SOMSight.Utils.Helpers;

namespace SOMSight.Models
{
    public class AssessmentRecommendationVM
    {
        public int Id { get; set; }
        public int AssessmentTypeId { get; set; }
    }
}

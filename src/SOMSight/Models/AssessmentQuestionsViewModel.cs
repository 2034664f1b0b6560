using System;

namespace SOMSight.Models
{
    /// <summary>
    /// AssessmentQuestionsViewModel
    /// </summary>
    public class AssessmentQuestionsViewModel
    {
        public int? SelectedMaturityLevelId { get; set; }
    }
}

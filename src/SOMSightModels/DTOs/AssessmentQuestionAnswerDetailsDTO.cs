using System;

namespace SOMSightModels.DTOs
{
    /// <summary>
    /// AssessmentQuestionAnswerDetailsDTO
    /// </summary>
    public class AssessmentQuestionAnswerDetailsDTO
    {
        public int AssessmentId { get; set; }

        public string SelectedOption { get; set; }
    }
}

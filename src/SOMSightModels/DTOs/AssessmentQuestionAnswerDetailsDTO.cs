/*
 * Answer detail: an assessment id and the selected option as a string.
 */
using System;

namespace SOMSightModels.DTOs
{
    public class AssessmentQuestionAnswerDetailsDTO
    {
        public int AssessmentId { get; set; }

        public string SelectedOption { get; set; }
    }
}

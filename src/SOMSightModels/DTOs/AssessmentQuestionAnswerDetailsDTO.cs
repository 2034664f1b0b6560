using System;

namespace SOMSightModels.DTOs
{
    /// <summary>
    /// AssessmentQuestionAnswerDetailsDTO
    /// </summary>
    public class AssessmentQuestionAnswerDetailsDTO
    {

    }
}

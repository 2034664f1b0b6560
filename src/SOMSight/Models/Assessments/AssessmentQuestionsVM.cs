using System;

namespace SOMSight.Models.Assessments
{
    /// <summary>
    /// AssessmentQuestionsVM
    /// </summary>
    public class AssessmentQuestionsVM
    {
        public int Id { get; set; }

        public string TranslatorAdministratorText { get; set; }
    }
}

using System;

namespace SOMSightModels.DTOs
{
    /// <summary>
    /// AssessmentQuestionOptionsDTO
    /// </summary>
    public class AssessmentQuestionOptionsDTO
    {
        public int Id { get; set; }

        public int IdAdvancedQuestion { get; set; }

        public int MaturityLevelId { get; set; }

        public string TranslatorAdministratorAdvancedQuestion { get; set; }

        public string TranslatorAdministratorText { get; set; }
    }
}

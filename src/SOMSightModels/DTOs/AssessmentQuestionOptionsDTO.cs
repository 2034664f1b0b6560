/*
 * One option of a question: the question id, the maturity level it maps to, its text value, and
 * the IdAdvancedQuestion with its text value.
 */
using System;

namespace SOMSightModels.DTOs
{
    public class AssessmentQuestionOptionsDTO
    {
        public int Id { get; set; }

        public int AssessmentQuestionId { get; set; }

        public int IdAdvancedQuestion { get; set; }

        public int MaturityLevelId { get; set; }

        public string TranslatorAdministratorAdvancedQuestion { get; set; }

        public string TranslatorAdministratorText { get; set; }
    }
}

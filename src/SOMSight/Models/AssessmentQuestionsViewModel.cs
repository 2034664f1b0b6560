/*
 * Holds one question for the answering screen with its options, plus the chosen option and
 * maturity level, both nullable so a question can have no choice yet.
 */
using System;
using System.Collections.Generic;

namespace SOMSight.Models
{
    public class AssessmentQuestionsViewModel
    {
        public int? SelectedMaturityLevelId { get; set; }

        public int Id { get; set; }

        public int? SelectedOptionId { get; set; }

        public string TranslatorAdministratorText { get; set; }

        public IEnumerable<SOMSightModels.DTOs.AssessmentQuestionOptionsDTO> AssessmentQuestionOptions { get; set; }
    }
}

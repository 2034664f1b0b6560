/*
 * One question of an assessment type: its display order, text value and options, plus the chosen
 * option and maturity level, both nullable.
 */
using System;
using System.Collections.Generic;

namespace SOMSightModels.DTOs
{
    public class AssessmentQuestionDTO
    {
        public IEnumerable<AssessmentQuestionOptionsDTO> AssessmentQuestionOptions { get; set; }

        public int DisplayOrder { get; set; }

        public int Id { get; set; }

        public int? SelectedMaturityLevelId { get; set; }

        public int? SelectedOptionId { get; set; }

        public int AssessmentTypeId { get; set; }

        public string TranslatorAdministratorText { get; set; }
    }
}

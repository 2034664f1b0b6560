/*
 * One option record of a question, with its display order, text value and the maturity level it
 * maps to.
 */
using System;

namespace SOMSightModels
{
    public class NS_TblAssessmentQuestionOption
    {
        public int Id { get; set; }

        public int AssessmentQuestionId { get; set; }

        public int DisplayOrder { get; set; }

        public string TranslatorAdministratorText { get; set; }

        public int MaturityLevelId { get; set; }
    }
}

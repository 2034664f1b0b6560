/*
 * Question record for an assessment type and mode, with its display order, text value, options and
 * an optional RelatedQuestionId pointing to another question.
 */
using System;
using SOMSightModels.Shared;

namespace SOMSightModels
{
    public class NS_TblAssessmentQuestion
    {
        public int AssessmentMode { get; set; }

        public int AssessmentTypeId { get; set; }

        public int? RelatedQuestionId { get; set; }

        public System.Collections.Generic.List<NS_TblAssessmentQuestionOption> AssessmentQuestionOptions { get; set; }

        public int DisplayOrder { get; set; }

        public int Id { get; set; }

        public string TranslatorAdministratorText { get; set; }
    }
}

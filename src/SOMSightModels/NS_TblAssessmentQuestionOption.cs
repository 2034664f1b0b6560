using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblAssessmentQuestionOption
    /// </summary>
    public class NS_TblAssessmentQuestionOption
    {
        public int Id { get; set; }

        public int AssessmentQuestionId { get; set; }

        public int DisplayOrder { get; set; }

        public string TranslatorAdministratorText { get; set; }

        public int MaturityLevelId { get; set; }
    }
}

using System;
using SOMSightModels.Shared;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblAssessmentQuestion
    /// </summary>
    public class NS_TblAssessmentQuestion
    {
        public int AssessmentMode { get; set; }

        public int DisplayOrder { get; set; }

        public int Id { get; set; }

        public string TranslatorAdministratorText { get; set; }
    }
}

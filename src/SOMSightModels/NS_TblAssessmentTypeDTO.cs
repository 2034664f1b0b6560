using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblAssessmentTypeDTO
    /// </summary>
    public class NS_TblAssessmentTypeDTO
    {
        public bool IsIndustryInsights { get; set; }

        public int Id { get; set; }

        public string TranslatorAdministratorTI { get; set; }
    }
}

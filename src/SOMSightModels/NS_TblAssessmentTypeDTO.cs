/*
 * Reduced assessment type: id, icon name, TI value and industry-insights flag.
 */
using System;

namespace SOMSightModels
{
    public class NS_TblAssessmentTypeDTO
    {
        public bool IsIndustryInsights { get; set; }

        public int Id { get; set; }

        public string IconName { get; set; }

        public string TranslatorAdministratorTI { get; set; }
    }
}

/*
 * Assessment type record: id, free and industry-insights flags, background image, IconLanding,
 * icon name and its TI value.
 */
using System;

namespace SOMSightModels
{
    public class NS_TblAssessmentType
    {
        public bool IsFree { get; set; }

        public bool IsIndustryInsights { get; set; }

        public int Id { get; set; }

        public string BackgroudImage { get; set; }

        public string IconLanding { get; set; }

        public string IconName { get; set; }

        public string TranslatorAdministratorTI { get; set; }
    }
}

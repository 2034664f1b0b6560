/*
 * Presents an assessment type for display: whether it is free, its background image, IconLanding
 * and icon name, and the TI values for its description and its plain, basic and advanced module
 * names.
 */
using System;

namespace SOMSight.Models.Assessments
{
    public class AssessmentTypeVM
    {
        public bool IsFree { get; set; }

        public int Id { get; set; }

        public string BackgroudImage { get; set; }

        public string IconLanding { get; set; }

        public string IconName { get; set; }

        public string TranslatorAdministratorModuleDescriptionTI { get; set; }

        public string TranslatorAdministratorModuleNameAdvancedTI { get; set; }

        public string TranslatorAdministratorModuleNameBasicTI { get; set; }

        public string TranslatorAdministratorModuleNameTI { get; set; }

        public string TranslatorAdministratorTI { get; set; }
    }
}

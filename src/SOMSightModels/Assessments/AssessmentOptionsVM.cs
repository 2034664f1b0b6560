/*
 * One answer option: its id, the maturity level it maps to, its text value and an advanced flag.
 */
using System;

namespace SOMSightModels.Assessments
{
    public class AssessmentOptionsVM
    {
        public bool IsAdvanced { get; set; }

        public int Id { get; set; }

        public int MaturityLevelId { get; set; }

        public string TranslatorAdministratorText { get; set; }
    }
}

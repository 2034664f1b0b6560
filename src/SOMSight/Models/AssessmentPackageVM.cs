/*
 * Plain view-model classes that group what is shown for one assessment type within a tenant. The
 * package keeps a basic and an advanced mode side by side. Each mode is an AssessmentModeVM paired
 * with its own visibility mode, and HasAdvancedMode sits beside them. AssessmentModeVM bundles a
 * summary, the version number to show and a state mode. None of the classes holds logic.
 */
using SOMSight.Utils.Helpers;
using SOMSightModels;
using SOMSightModels.Shared;

namespace SOMSight.Models
{
    public class AssessmentPackageVM
    {
        public System.Guid TenantId { get; set; }
        public NS_TblAssessmentTypeDTO AssessmentType { get; set; }
        public int AssessmentTypeId { get; set; }
        public string TranslatorAdministratorTI { get; set; }
        public string TranslatorAdministratorDescriptionTI { get; set; }

        public bool IsIndustryInsights { get; set; }
        public int? IdIndustry { get; set; }

        public bool HasAdvancedMode { get; set; }

        public AssessmentModeVM BasicAssessmentMode { get; set; }
        public SystemModuleValueVisibilityMode BasicAssessmentVisibilityMode { get; set; }

        public AssessmentModeVM AdvancedAssessmentMode { get; set; }
        public SystemModuleValueVisibilityMode AdvancedAssessmentVisibilityMode { get; set; }
    }

    public class AssessmentModeVM
    {
        public AssessmentSummaryVM Assessment { get; set; }

        public int AssessmentVersionToShow { get; set; }

        public StateMode StateMode { get; set; }
    }

    /// <summary>
    /// Declares no members.
    /// </summary>
    public class AdvancedModeVM
    {
    }
}

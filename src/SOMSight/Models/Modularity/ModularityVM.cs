/*
 * Describes a set of modules under an active tab string. Each detail holds its order, texts,
 * target action and controller, logo URL, optional assessment or platform-client ids, and basic
 * and advanced visibility modes.
 */
using SOMSightModels.Shared;
using System.Collections.Generic;

namespace SOMSight.Models.Modularity
{
    public class ModularityVM
    {
        public string ActiveTab { get; set; }
        public List<ModularityDetailVM> ModulesDetail { get; set; }
    }

    public class ModularityDetailVM
    {
        public int Order { get; set; }
        public string Description { get; set; }
        public string Action { get; set; }
        public string Controller { get; set; }
        public bool IsAssessment { get; set; }
        /// <summary>
        /// Nullable, kept beside the IsAssessment flag. The MeasureMyPlatform pair below has the
        /// same flag-plus-optional-id shape.
        /// </summary>
        public int? AssessmentId { get; set; }
        public bool IsMeasureMyPlatform { get; set; }
        public int? MeasureMyPlatformClientId { get; set; }
        public string ModuleLogoUrl { get; set; }
        public string DescriptionTextIdentifier { get; set; }
        public SOMSightPlanModularityConstraintVM AssessmentVisibilityMode { get; set; }
    }

    /// <summary>
    /// Holds one SystemModuleValueVisibilityMode for basic assessments and one for advanced
    /// assessments.
    /// </summary>
    public class SOMSightPlanModularityConstraintVM
    {
        public SystemModuleValueVisibilityMode BasicAssessment { get; set; }
        public SystemModuleValueVisibilityMode AdvancedAssessment { get; set; }
    }
}

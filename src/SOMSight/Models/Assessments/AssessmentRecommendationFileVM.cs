/*
 * Describes a recommendations file for one assessment type and version: the file name, the class
 * and type TI values, and the controller to go back to.
 */
using System;
using SOMSightModels.Shared;

namespace SOMSight.Models.Assessments
{
    public class AssessmentRecommendationFileVM
    {
        public int AssessmentTypeId { get; set; }

        public int AssessmentVersion { get; set; }

        public string AssessmentClassTI { get; set; }

        public string AssessmentTypeTranslatorTI { get; set; }

        public string fileName { get; set; }

        public string PreviousControllerName { get; set; }
    }
}

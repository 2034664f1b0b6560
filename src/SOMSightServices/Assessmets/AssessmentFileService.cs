using System;
using ISOMSightServices.Assessments;

namespace SOMSightServices.Assessmets
{
    /// <summary>
    /// AssessmentFileService
    /// </summary>
    public class AssessmentFileService : IAssessmentFileService
    {

    }
}

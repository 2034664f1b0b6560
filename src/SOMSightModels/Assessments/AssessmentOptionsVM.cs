using System;

namespace SOMSightModels.Assessments
{
    /// <summary>
    /// AssessmentOptionsVM
    /// </summary>
    public class AssessmentOptionsVM
    {

    }
}

using System;

namespace ISOMSightServices.Assessments
{
    /// <summary>
    /// IAssessmentFileService
    /// </summary>
    public interface IAssessmentFileService
    {

    }
}

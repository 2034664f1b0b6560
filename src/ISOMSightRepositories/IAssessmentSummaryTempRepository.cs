using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IAssessmentSummaryTempRepository
    /// </summary>
    public interface IAssessmentSummaryTempRepository
    {

    }
}

using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IAssessmentSummaryRepository
    /// </summary>
    public interface IAssessmentSummaryRepository
    {

    }
}

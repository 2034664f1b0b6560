using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// AssessmentSummaryTempRepository
    /// </summary>
    public class AssessmentSummaryTempRepository : IAssessmentSummaryTempRepository
    {

    }
}

using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// AssessmentSummaryRepository
    /// </summary>
    public class AssessmentSummaryRepository : IAssessmentSummaryRepository
    {

    }
}

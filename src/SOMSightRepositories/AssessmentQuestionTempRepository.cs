using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// AssessmentQuestionTempRepository
    /// </summary>
    public class AssessmentQuestionTempRepository : IAssessmentQuestionTempRepository
    {

    }
}

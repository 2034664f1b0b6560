using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// AssessmentQuestionRepository
    /// </summary>
    public class AssessmentQuestionRepository : IAssessmentQuestionRepository
    {

    }
}

using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IAssessmentQuestionRepository
    /// </summary>
    public interface IAssessmentQuestionRepository
    {

    }
}

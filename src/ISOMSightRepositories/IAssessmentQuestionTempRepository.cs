using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IAssessmentQuestionTempRepository
    /// </summary>
    public interface IAssessmentQuestionTempRepository
    {

    }
}

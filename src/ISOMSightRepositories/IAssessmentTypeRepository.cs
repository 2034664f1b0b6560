using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IAssessmentTypeRepository
    /// </summary>
    public interface IAssessmentTypeRepository
    {

    }
}

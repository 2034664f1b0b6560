using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// AssessmentTypeRepository
    /// </summary>
    public class AssessmentTypeRepository : IAssessmentTypeRepository
    {

    }
}

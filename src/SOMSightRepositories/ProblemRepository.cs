using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// ProblemRepository
    /// </summary>
    public class ProblemRepository : IProblemRepository
    {

    }
}

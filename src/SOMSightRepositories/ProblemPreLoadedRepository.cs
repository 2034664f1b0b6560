using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// ProblemPreLoadedRepository
    /// </summary>
    public class ProblemPreLoadedRepository : IProblemPreLoadedRepository
    {

    }
}

using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IProblemRepository
    /// </summary>
    public interface IProblemRepository
    {

    }
}

using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IProblemPreLoadedRepository
    /// </summary>
    public interface IProblemPreLoadedRepository
    {

    }
}

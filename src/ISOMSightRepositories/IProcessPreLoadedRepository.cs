using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IProcessPreLoadedRepository
    /// </summary>
    public interface IProcessPreLoadedRepository
    {

    }
}

using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// ProcessPreLoadedRepository
    /// </summary>
    public class ProcessPreLoadedRepository : IProcessPreLoadedRepository
    {

    }
}

using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// ProcessRepository
    /// </summary>
    public class ProcessRepository : IProcessRepository
    {

    }
}

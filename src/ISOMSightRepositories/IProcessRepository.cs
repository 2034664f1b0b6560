using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IProcessRepository
    /// </summary>
    public interface IProcessRepository
    {

    }
}

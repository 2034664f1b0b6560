using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISubModuleRepository
    /// </summary>
    public interface ISubModuleRepository
    {

    }
}

using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IModuleRepository
    /// </summary>
    public interface IModuleRepository
    {

    }
}

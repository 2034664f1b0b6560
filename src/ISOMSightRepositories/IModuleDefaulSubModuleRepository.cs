using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IModuleDefaulSubModuleRepository
    /// </summary>
    public interface IModuleDefaulSubModuleRepository
    {

    }
}

using System;

namespace ISOMSightRepositories
{
    public interface IModuleDefaulSubModuleRepository
    {

    }
}

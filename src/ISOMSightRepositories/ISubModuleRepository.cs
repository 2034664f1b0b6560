using System;

namespace ISOMSightRepositories
{
    public interface ISubModuleRepository
    {

    }
}

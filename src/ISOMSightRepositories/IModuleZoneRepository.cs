using System;

namespace ISOMSightRepositories
{
    public interface IModuleZoneRepository
    {

    }
}

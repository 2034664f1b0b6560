using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class SubModuleRepository : ISubModuleRepository
    {

    }
}

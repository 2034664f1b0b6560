using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class SOMSightOfferedModuleOrderRepository : ISOMSightOfferedModuleOrderRepository
    {

    }
}

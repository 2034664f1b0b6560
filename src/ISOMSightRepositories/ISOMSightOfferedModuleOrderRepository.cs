using System;

namespace ISOMSightRepositories
{
    public interface ISOMSightOfferedModuleOrderRepository
    {

    }
}

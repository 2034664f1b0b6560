using System;

namespace ISOMSightRepositories
{
    public interface ISOMSightPlanModularityRepository
    {

    }
}

using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class SOMSightPlanModularityRepository : ISOMSightPlanModularityRepository
    {

    }
}

using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// ActivityRepository
    /// </summary>
    public class ActivityRepository : IActivityRepository
    {

    }
}

using System;
using ISOMSightRepositories.Region;

namespace SOMSightRepositories.Region
{
    /// <summary>
    /// StatesRepository
    /// </summary>
    public class StatesRepository : IStatesRepository
    {

    }
}

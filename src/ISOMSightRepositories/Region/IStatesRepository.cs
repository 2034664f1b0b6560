using System;

namespace ISOMSightRepositories.Region
{
    /// <summary>
    /// IStatesRepository
    /// </summary>
    public interface IStatesRepository
    {

    }
}

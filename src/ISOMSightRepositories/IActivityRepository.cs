using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IActivityRepository
    /// </summary>
    public interface IActivityRepository
    {

    }
}

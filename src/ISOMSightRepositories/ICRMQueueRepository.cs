using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ICRMQueueRepository
    /// </summary>
    public interface ICRMQueueRepository
    {

    }
}

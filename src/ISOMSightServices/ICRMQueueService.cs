using System;

namespace ISOMSightServices
{
    /// <summary>
    /// ICRMQueueService
    /// </summary>
    public interface ICRMQueueService
    {

    }
}

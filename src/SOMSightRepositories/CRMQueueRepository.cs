using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// CRMQueueRepository
    /// </summary>
    public class CRMQueueRepository : ICRMQueueRepository
    {

    }
}

using System;
using ISOMSightServices;

namespace SOMSightServices.CRM
{
    /// <summary>
    /// CRMQueueService
    /// </summary>
    public class CRMQueueService : ICRMQueueService
    {

    }
}

/*
 * Implements ICRMQueueService; the class declares no members of its own.
 */
using System;
using ISOMSightServices;

namespace SOMSightServices.CRM
{
    public class CRMQueueService : ICRMQueueService
    {

    }
}

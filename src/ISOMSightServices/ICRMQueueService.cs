/*
 * Declares a CRM queue service contract that has no members.
 */
using System;

namespace ISOMSightServices
{
    public interface ICRMQueueService
    {

    }
}

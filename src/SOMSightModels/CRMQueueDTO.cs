/*
 * One queued CRM item: the user, when it was enqueued, a TypeActivity number, two string values
 * and a State flag.
 */
using System;

namespace SOMSightModels
{
    public class CRMQueueDTO
    {
        public bool State { get; set; }

        public DateTime EnqueueDate { get; set; }

        public Guid UserId { get; set; }

        public int Id { get; set; }

        public int TypeActivity { get; set; }

        public string Value { get; set; }

        public string Value2 { get; set; }
    }
}

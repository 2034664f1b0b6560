/*
 * A CRM task: subject and description, linked to a lead and an owner by id.
 */
using System;

namespace SOMSightModels.CRM
{
    public class CRMTask
    {
        public Guid LeadId { get; set; }

        public Guid OwnerId { get; set; }

        public string Description { get; set; }

        public string Subject { get; set; }
    }
}

/*
 * An email for a tenant: one To address, a list of CC addresses, subject and body.
 */
using System;
using System.Collections.Generic;

namespace SOMSightModels.Email
{
    public class Email
    {
        public Guid TenantId { get; set; }

        public List<string> EmailCC { get; set; }

        public string Body { get; set; }

        public string EmailTo { get; set; }

        public string Subject { get; set; }
    }
}

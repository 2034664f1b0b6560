/*
 * Tenant summary for display: id, name, contact name, email and phone, and the TenantSubdomain
 * string.
 */
using System;

namespace SOMSight.Models
{
    public class TenantVM
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string TenantContactName { get; set; }

        public string TenantContactEmail1 { get; set; }

        public string TenantContactTel1 { get; set; }

        public string TenantSubdomain { get; set; }
    }
}

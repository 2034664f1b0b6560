using System;

namespace SOMSight.Models
{
    /// <summary>
    /// TenantVM
    /// </summary>
    public class TenantVM
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string TenantSubdomain { get; set; }
    }
}

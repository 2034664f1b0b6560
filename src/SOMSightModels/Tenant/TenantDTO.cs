using System;

namespace SOMSightModels.Tenant
{
    /// <summary>
    /// TenantDTO
    /// </summary>
    public class TenantDTO
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string TenantSubdomain { get; set; }
    }
}

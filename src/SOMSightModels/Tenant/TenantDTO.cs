using System;

namespace SOMSightModels.Tenant
{
    /// <summary>
    /// TenantDTO: the columns of NS_TblTenant
    /// </summary>
    public class TenantDTO
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// '|'-separated list of sub-domains; the first entry is the tenant's own
        /// </summary>
        public string TenantSubdomain { get; set; }

        public bool Status { get; set; }

        public string TenantContactName { get; set; }

        public string TenantContactEmail1 { get; set; }

        public string TenantContactTel1 { get; set; }

        public bool ShowUpgradeOption { get; set; }

        public DateTime CreatedDate { get; set; }

        public Guid? CreatedById { get; set; }

        public DateTime? UpdatedDate { get; set; }

        public Guid? UpdatedById { get; set; }
    }
}

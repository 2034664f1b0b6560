using System;

namespace SOMSightModels
{
    /// <summary>
    /// A tenant (NS_TblTenant); TenantSubdomain is a '|'-separated list of sub-domains, the first is the tenant's own
    /// </summary>
    public class NS_TblTenant
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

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

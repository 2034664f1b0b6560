using System;

namespace SOMSightModels.Tenant
{
    /// <summary>
    /// FilterTenantDTO: texts the tenants' columns must contain; the selected tenant only unless AllTenant
    /// </summary>
    public class FilterTenantDTO
    {
        public string Name { get; set; }

        public string TenantSubdomain { get; set; }

        public string TenantContactName { get; set; }

        public string TenantContactEmail1 { get; set; }

        public bool AllTenant { get; set; }

        public Guid SelectedTenantId { get; set; }
    }
}

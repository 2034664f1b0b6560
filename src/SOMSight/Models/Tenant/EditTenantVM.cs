using System;

namespace SOMSight.Models.Tenant
{
    /// <summary>
    /// EditTenantVM: the tenant's form with its id
    /// </summary>
    public class EditTenantVM : AddTenantVM
    {
        public Guid Id { get; set; }
    }
}

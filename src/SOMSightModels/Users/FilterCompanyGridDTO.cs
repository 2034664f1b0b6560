/*
 * A grid filter: name-or-email text, an all-tenants flag and a selected tenant.
 */
using System;

namespace SOMSightModels.Users
{
    public class FilterCompanyGridDTO
    {
        public string NameOrEmail { get; set; }
        public bool AllTenant { get; set; }
        public Guid SelectedTenantId { get; set; }
    }
}

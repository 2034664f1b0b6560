using System;

namespace SOMSightModels.Tenant
{
    /// <summary>
    /// FilterTenantDTO
    /// </summary>
    public class FilterTenantDTO
    {

    }
}

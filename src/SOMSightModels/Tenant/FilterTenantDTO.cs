using System;

namespace SOMSightModels.Tenant
{
    public class FilterTenantDTO
    {

    }
}

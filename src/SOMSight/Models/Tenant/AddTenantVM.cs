using System;

namespace SOMSight.Models.Tenant
{
    /// <summary>
    /// AddTenantVM
    /// </summary>
    public class AddTenantVM
    {

    }
}

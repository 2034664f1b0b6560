using System;

namespace SOMSight.Models.Tenant
{
    /// <summary>
    /// EditTenantVM
    /// </summary>
    public class EditTenantVM
    {

    }
}

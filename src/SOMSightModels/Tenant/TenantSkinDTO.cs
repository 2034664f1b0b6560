using System;

namespace SOMSightModels.Tenant
{
    /// <summary>
    /// TenantSkinDTO
    /// </summary>
    public class TenantSkinDTO
    {

    }
}

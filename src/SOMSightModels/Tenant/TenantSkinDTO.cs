using System;

namespace SOMSightModels.Tenant
{
    /// <summary>
    /// TenantSkinDTO: the site-relative URLs of the tenant's images (the default images when the tenant has none)
    /// </summary>
    public class TenantSkinDTO
    {
        public string MainLogoUrl { get; set; }

        public string SecondaryLogoUrl { get; set; }

        public string FaviconUrl { get; set; }
    }
}

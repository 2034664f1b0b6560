using System;

namespace SOMSight.Models.Tenant
{
    public class AddTenantVM
    {

    }
}

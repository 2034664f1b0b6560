using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// TenantRepository
    /// </summary>
    public class TenantRepository : ITenantRepository
    {

    }
}

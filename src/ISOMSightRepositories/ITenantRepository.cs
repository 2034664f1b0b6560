using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ITenantRepository
    /// </summary>
    public interface ITenantRepository
    {

    }
}

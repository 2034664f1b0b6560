using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IMaturityLevelRepository
    /// </summary>
    public interface IMaturityLevelRepository
    {

    }
}

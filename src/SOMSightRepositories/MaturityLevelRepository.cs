using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// MaturityLevelRepository
    /// </summary>
    public class MaturityLevelRepository : IMaturityLevelRepository
    {

    }
}

using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// SOMSightOfferedModuleRepository
    /// </summary>
    public class SOMSightOfferedModuleRepository : ISOMSightOfferedModuleRepository
    {

    }
}

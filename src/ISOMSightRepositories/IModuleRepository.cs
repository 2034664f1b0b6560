using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IModuleRepository: the modules of NS_tblModule
    /// </summary>
    public interface IModuleRepository
    {
        Task<IEnumerable<ModuleDTO>> GetAllAsync();
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISubModuleRepository: the sub-modules of a module
    /// </summary>
    public interface ISubModuleRepository
    {
        Task<IEnumerable<SubModuleDTO>> GetByModuleIdAsync(int pModuleId);
    }
}

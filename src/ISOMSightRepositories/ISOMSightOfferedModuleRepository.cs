using System;
using System.Collections.Generic;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISOMSightOfferedModuleRepository
    /// </summary>
    public interface ISOMSightOfferedModuleRepository
    {
        IEnumerable<SOMSightOfferedModuleDTO> GetByModule(int pModuleId);

        void UpdateNameTextIdent(SOMSightOfferedModuleDTO pOfferedModule);
    }
}

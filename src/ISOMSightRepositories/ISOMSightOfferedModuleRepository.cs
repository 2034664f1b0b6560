using System;
using System.Collections.Generic;
using SOMSightModels;

namespace ISOMSightRepositories
{
    public interface ISOMSightOfferedModuleRepository
    {
        IEnumerable<SOMSightOfferedModuleDTO> GetByModule(int pModuleId);

        void UpdateNameTextIdent(SOMSightOfferedModuleDTO pOfferedModule);
    }
}

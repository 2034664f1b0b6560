using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    public interface IModuleRepository
    {
        ModuleDTO GetByAssessmentId(int pAssessmentTypeId);

        void UpdateTextIdents(ModuleDTO pModule);

        Task<IEnumerable<ModuleDTO>> GetAllAsync();
    }
}

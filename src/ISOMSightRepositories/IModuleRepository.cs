using System;
using SOMSightModels;

namespace ISOMSightRepositories
{
    public interface IModuleRepository
    {
        ModuleDTO GetByAssessmentId(int pAssessmentTypeId);

        void UpdateTextIdents(ModuleDTO pModule);
    }
}

using System;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IModuleRepository
    /// </summary>
    public interface IModuleRepository
    {
        ModuleDTO GetByAssessmentId(int pAssessmentTypeId);

        void UpdateTextIdents(ModuleDTO pModule);
    }
}

/*
 * Reads modules by id, by assessment type or per tenant, updates their order, and edits a module.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightServices
{
    public interface IModuleService
    {
        /// <summary>
        /// Synchronous reads by module id or by assessment type id.
        /// </summary>
        ModuleDTO Get(int pModuleId);

        ModuleDTO GetByAssessmentId(int pAssessmentTypeId);

        Task<IEnumerable<ModuleDTO>> GetAllByTenantIdAsync(Guid pTenantId);

        /// <summary>
        /// Returns a string result after reordering.
        /// </summary>
        Task<string> UpdateModuleOrderAsync(SortInformationDTO pSortInformation);

        void EditModule(ModuleDTO pModule);
    }
}

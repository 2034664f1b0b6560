/*
 * Manages offered modules: listing by module or tenant, inserting with an order and plan ids,
 * deleting by id, editing, renaming text identifiers, and reordering.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightServices
{
    public interface ISOMSightOfferedModuleService
    {
        /// <summary>
        /// Synchronous, and scoped by module id only.
        /// </summary>
        List<SOMSightOfferedModuleDTO> GetOfferedModulesByModule(int pModuleId);

        Task DeleteSOMSightOfferedModuleByIdAsync(int pOfferedModuleId);

        /// <summary>
        /// The order and the list of plan ids are passed apart from the module DTO.
        /// </summary>
        Task InsertSOMSightOfferedModuleAsync(SOMSightOfferedModuleDTO pOfferedModule, int pOrder, List<int> pPlanIds);

        Task UpdateSOMSightOfferedModuleNameTextIdentAsync(List<SOMSightOfferedModuleDTO> pOfferedModules, Guid pTenantId);

        Task<IEnumerable<SOMSightOfferedModuleDTO>> GetAllSOMSightOfferedModuleByTenantIdAsync(Guid pTenantId);

        /// <summary>
        /// Returns a string result after reordering.
        /// </summary>
        Task<string> UpdateModuleOrderAsync(SortOfferedInformationDTO pSortInformation);

        /// <summary>
        /// Synchronous and returns nothing, so failures can surface only as exceptions.
        /// </summary>
        void EditOfferedModule(List<SOMSightOfferedModuleDTO> pOfferedModules);
    }
}

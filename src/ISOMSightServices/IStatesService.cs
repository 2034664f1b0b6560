/*
 * Lists states by country, maps a state id to its CRM Guid, and synchronizes states with the CRM.
 */
using System;
using SOMSightModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ISOMSightServices
{
    public interface IStatesService
    {
        Task SyncronizeCRM();

        Task<Guid> GetCRMIdByStateIdAsync(int pStateId);

        Task<IEnumerable<StatesDTO>> GetStatesByCountryIdAsync(int pCountryId);
    }
}

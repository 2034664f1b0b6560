using System;
using SOMSightModels;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightRepositories.Region;
using ISOMSightServices;
using Microsoft.Xrm.Sdk;

namespace SOMSightServices.Region
{
    /// <summary>
    /// StatesService: the states of the countries and their new_state records in the CRM
    /// </summary>
    public class StatesService : IStatesService
    {
        private readonly IStatesRepository statesRepository;
        private readonly ICRMServices crmServices;

        public StatesService(IStatesRepository pStatesRepository, ICRMServices pCRMServices)
        {
            statesRepository = pStatesRepository;
            crmServices = pCRMServices;
        }

        /// <summary>
        /// Sends every state's name and country to the CRM (its country's record once the countries are synchronised)
        /// </summary>
        public async Task SyncronizeCRM()
        {
            foreach (var _state in await statesRepository.GetAllForCRMAsync())
            {
                var _record = new Entity("new_state", _state.CRMId) { ["new_name"] = _state.Name };
                if (_state.CountryCRMId != Guid.Empty)
                    _record["new_countryid"] = new EntityReference("new_country", _state.CountryCRMId);
                Guid _id = crmServices.SaveCRMRecord(_record);
                if (_id != _state.CRMId)
                    await statesRepository.SetCRMIdAsync(_state.Id, _id);
            }
        }

        public Task<Guid> GetCRMIdByStateIdAsync(int pStateId)
        {
            return statesRepository.GetCRMIdAsync(pStateId);
        }

        public Task<IEnumerable<StatesDTO>> GetStatesByCountryIdAsync(int pCountryId)
        {
            return statesRepository.GetByCountryIdAsync(pCountryId);
        }
    }
}

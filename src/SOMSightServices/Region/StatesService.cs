using System;
using ISOMSightRepositories.Region;
using SOMSightModels;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;

namespace SOMSightServices.Region
{
    /// <summary>
    /// StatesService
    /// </summary>
    public class StatesService : IStatesService
    {
        private readonly IStatesRepository statesRepository;

        public StatesService(IStatesRepository pStatesRepository)
        {
            statesRepository = pStatesRepository;
        }

        public Task SyncronizeCRM()
        {
            throw new NotImplementedException();
        }

        public Task<Guid> GetCRMIdByStateIdAsync(int pStateId)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<StatesDTO>> GetStatesByCountryIdAsync(int pCountryId)
        {
            return statesRepository.GetByCountryIdAsync(pCountryId);
        }
    }
}

using System;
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
            throw new NotImplementedException();
        }
    }
}

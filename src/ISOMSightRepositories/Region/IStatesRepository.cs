using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories.Region
{
    /// <summary>
    /// IStatesRepository: the states of the countries and their record in the CRM
    /// </summary>
    public interface IStatesRepository
    {
        Task<IEnumerable<StatesDTO>> GetByCountryIdAsync(int pCountryId);

        /// <summary>
        /// Every state with its CRM record and that of its country (Guid.Empty when not sent yet)
        /// </summary>
        Task<IEnumerable<(int Id, string Name, Guid CRMId, Guid CountryCRMId)>> GetAllForCRMAsync();

        Task<Guid> GetCRMIdAsync(int pId);

        Task SetCRMIdAsync(int pId, Guid pCRMId);
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories.Region
{
    /// <summary>
    /// IStatesRepository: the states of a country (NS_TblStates)
    /// </summary>
    public interface IStatesRepository
    {
        Task<IEnumerable<StatesDTO>> GetByCountryIdAsync(int pCountryId);
    }
}

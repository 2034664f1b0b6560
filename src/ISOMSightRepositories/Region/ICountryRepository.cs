using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.Country;

namespace ISOMSightRepositories.Region
{
    /// <summary>
    /// ICountryRepository: the countries with their region and their record in the CRM
    /// </summary>
    public interface ICountryRepository
    {
        IEnumerable<CountryDTO> GetAll();

        Task<IEnumerable<CountryDTO>> GetAllAsync(FilterCountriesGridDTO pFilter, int pPage, int pPageSize);

        Task<int> CountAsync(FilterCountriesGridDTO pFilter);

        Task<CountryDTO> GetByIdAsync(int pId);

        Task UpdateRegionAsync(int pId, int? pRegionId);

        /// <summary>
        /// The CRM record of each country (Guid.Empty when not sent yet), by country id
        /// </summary>
        Task<IDictionary<int, Guid>> GetCRMIdsAsync();

        Task SetCRMIdAsync(int pId, Guid pCRMId);
    }
}

/*
 * Manages countries: a synchronous full list, filtered paging with a count, reads by id, region
 * updates, CRM id lookup and CRM synchronization.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.Country;

namespace ISOMSightServices
{
    public interface ICountryService
    {
        /// <summary>
        /// The synchronous list takes no filter, unlike the paged async query.
        /// </summary>
        IEnumerable<CountryDTO> GetAllCountries();

        Task SyncronizeCRM();

        Task UpdateCountryRegion(CountryDTO pCountry);

        Task<CountryDTO> GetCountryById(int pId);

        /// <summary>
        /// Maps a local country id to its CRM Guid.
        /// </summary>
        Task<Guid> GetCRMIdByCountryIdAsync(int pCountryId);

        Task<IEnumerable<CountryDTO>> GetAllCountriesAsync(FilterCountriesGridDTO pFilter, int pPage, int pPageSize);

        Task<int> GetAllNumberOfItemsAsync(FilterCountriesGridDTO pFilter);
    }
}

using System;
using ISOMSightRepositories.Region;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;
using SOMSightModels.Country;

namespace SOMSightServices.Region
{
    /// <summary>
    /// CountryService
    /// </summary>
    public class CountryService : ICountryService
    {
        private readonly ICountryRepository countryRepository;

        public CountryService(ICountryRepository pCountryRepository)
        {
            countryRepository = pCountryRepository;
        }

        public IEnumerable<CountryDTO> GetAllCountries()
        {
            return countryRepository.GetAll();
        }

        public Task SyncronizeCRIM()
        {
            throw new NotImplementedException();
        }

        public Task UpdateCountryRegion(CountryDTO pCountry)
        {
            throw new NotImplementedException();
        }

        public Task<CountryDTO> GetCountryById(int pId)
        {
            throw new NotImplementedException();
        }

        public Task<Guid> GetCRMIdByCountryIdAsync(int pCountryId)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<CountryDTO>> GetAllCountriesAsync(FilterCountriesGridDTO pFilter, int pPage, int pPageSize)
        {
            throw new NotImplementedException();
        }

        public Task<int> GetAllNumberOfItemsAsync(FilterCountriesGridDTO pFilter)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Serves country reads, paging, counting and region updates by handing them straight to the
 * country repository, and pushes country names to the CRM as new_country entities. The sync reads
 * the whole map of country id to CRM id first. It then saves each country under its mapped id and
 * writes back any id the CRM returns that differs, so later syncs reuse the same record. The
 * single-country CRM id lookup reads that same map.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightRepositories.Region;
using ISOMSightServices;
using Microsoft.Xrm.Sdk;
using SOMSightModels;
using SOMSightModels.Country;

namespace SOMSightServices.Region
{
    /// <summary>
    /// CountryService: the countries, their region and their new_country records in the CRM
    /// </summary>
    public class CountryService : ICountryService
    {
        private readonly ICountryRepository countryRepository;
        private readonly ICRMServices crmServices;

        public CountryService(ICountryRepository pCountryRepository, ICRMServices pCRMServices)
        {
            countryRepository = pCountryRepository;
            crmServices = pCRMServices;
        }

        public IEnumerable<CountryDTO> GetAllCountries()
        {
            return countryRepository.GetAll();
        }

        /// <summary>
        /// Sends every country's name to the CRM, creating the records of the countries that have none
        /// </summary>
        public async Task SyncronizeCRM()
        {
            // The map is loaded once, before the loop, and is then indexed by country Id for every
            // country.
            var _crmIds = await countryRepository.GetCRMIdsAsync();
            foreach (var _country in countryRepository.GetAll())
            {
                // Each entity carries the mapped CRM id; SaveCRMRecord returns the id the record
                // ends up under, and the next line compares it with the mapped one.
                Guid _id = crmServices.SaveCRMRecord(new Entity("new_country", _crmIds[_country.Id]) { ["new_name"] = _country.CountryName });
                // Only a changed id is written back, so a country that is already linked costs one
                // CRM call and no repository write.
                if (_id != _crmIds[_country.Id])
                    await countryRepository.SetCRMIdAsync(_country.Id, _id);
            }
        }

        public Task UpdateCountryRegion(CountryDTO pCountry)
        {
            return countryRepository.UpdateRegionAsync(pCountry.Id, pCountry.RegionId);
        }

        public Task<CountryDTO> GetCountryById(int pId)
        {
            return countryRepository.GetByIdAsync(pId);
        }

        public async Task<Guid> GetCRMIdByCountryIdAsync(int pCountryId)
        {
            // Loads the full id map on every call just to return one entry.
            return (await countryRepository.GetCRMIdsAsync())[pCountryId];
        }

        public Task<IEnumerable<CountryDTO>> GetAllCountriesAsync(FilterCountriesGridDTO pFilter, int pPage, int pPageSize)
        {
            return countryRepository.GetAllAsync(pFilter, pPage, pPageSize);
        }

        public Task<int> GetAllNumberOfItemsAsync(FilterCountriesGridDTO pFilter)
        {
            return countryRepository.CountAsync(pFilter);
        }
    }
}

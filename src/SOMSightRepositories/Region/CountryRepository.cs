/*
 * Reads countries with their region name, pages and counts them by name filter, and sets their
 * region and CRM id, through Dapper on the BaseRepository connection. Paged reads and counts share
 * WHERE. The CRM methods read all countries' CRM ids at once and store them one country at a time.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories.Region;
using SOMSightModels;
using SOMSightModels.Country;
using SOMSightRepositories.Common;

namespace SOMSightRepositories.Region
{
    /// <summary>
    /// CountryRepository: NS_TblCountry with the name of its region
    /// </summary>
    public class CountryRepository : BaseRepository, ICountryRepository
    {
        private const string SELECT = "select c.Id, c.CountryName, c.RegionId, r.RegionName from NS_TblCountry c left join NS_TblRegion r on r.Id = c.RegionId ";
        /// <summary>
        /// A null name returns every country. Otherwise the name matches any substring regardless
        /// of case.
        /// </summary>
        private const string WHERE = "where @CountryName is null or c.CountryName ilike '%' || @CountryName || '%' ";

        public CountryRepository(DbContext pContext) : base(pContext)
        {
        }

        public IEnumerable<CountryDTO> GetAll()
        {
            // Returns every country, unpaged.
            return Connection.Query<CountryDTO>(SELECT + "order by c.CountryName");
        }

        public Task<IEnumerable<CountryDTO>> GetAllAsync(FilterCountriesGridDTO pFilter, int pPage, int pPageSize)
        {
            // Pages start at 1: page 2 of 25 skips 25.
            return Connection.QueryAsync<CountryDTO>(SELECT + WHERE + "order by c.CountryName offset @Skip limit @Take",
                new { pFilter.CountryName, Skip = (pPage - 1) * pPageSize, Take = pPageSize });
        }

        public Task<int> CountAsync(FilterCountriesGridDTO pFilter)
        {
            // No region join is needed, because WHERE reads only c.CountryName.
            return Connection.ExecuteScalarAsync<int>("select count(*) from NS_TblCountry c " + WHERE, new { pFilter.CountryName });
        }

        public Task<CountryDTO> GetByIdAsync(int pId)
        {
            return Connection.QueryFirstOrDefaultAsync<CountryDTO>(SELECT + "where c.Id = @pId", new { pId });
        }

        public Task UpdateRegionAsync(int pId, int? pRegionId)
        {
            // A null region detaches the country from any region.
            return Connection.ExecuteAsync("update NS_TblCountry set RegionId = @pRegionId where Id = @pId", new { pId, pRegionId });
        }

        public async Task<IDictionary<int, Guid>> GetCRMIdsAsync()
        {
            // Every country is included. One without a CRMId maps to Guid.Empty instead of being
            // left out.
            return (await Connection.QueryAsync<(int Id, Guid? CRMId)>("select Id, CRMId from NS_TblCountry")).ToDictionary(c => c.Id, c => c.CRMId ?? Guid.Empty);
        }

        public Task SetCRMIdAsync(int pId, Guid pCRMId)
        {
            // Only the CRM id of the one country is changed.
            return Connection.ExecuteAsync("update NS_TblCountry set CRMId = @pCRMId where Id = @pId", new { pId, pCRMId });
        }
    }
}

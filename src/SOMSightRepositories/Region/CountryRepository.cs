using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories.Region;
using SOMSightModels;
using SOMSightRepositories.Common;

namespace SOMSightRepositories.Region
{
    /// <summary>
    /// CountryRepository: the countries of NS_TblCountry
    /// </summary>
    public class CountryRepository : BaseRepository, ICountryRepository
    {
        public CountryRepository(DbContext pContext) : base(pContext)
        {
        }

        public IEnumerable<CountryDTO> GetAll()
        {
            return Connection.Query<CountryDTO>("select Id, RegionId, CountryName from NS_TblCountry order by CountryName");
        }
    }
}

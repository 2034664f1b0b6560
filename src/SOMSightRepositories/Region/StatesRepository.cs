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
    /// StatesRepository: the states of a country (NS_TblStates)
    /// </summary>
    public class StatesRepository : BaseRepository, IStatesRepository
    {
        public StatesRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<StatesDTO>> GetByCountryIdAsync(int pCountryId)
        {
            return Connection.QueryAsync<StatesDTO>("select Id, Name from NS_TblStates where CountryId = @pCountryId order by Name", new { pCountryId });
        }
    }
}

/*
 * Reads the states of a country and reads or sets the CRM ids of states, through Dapper on the
 * BaseRepository connection.
 */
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
    /// StatesRepository: NS_TblStates
    /// </summary>
    public class StatesRepository : BaseRepository, IStatesRepository
    {
        public StatesRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<StatesDTO>> GetByCountryIdAsync(int pCountryId)
        {
            // Only Id and Name are mapped, sorted by name.
            return Connection.QueryAsync<StatesDTO>("select Id, Name from NS_TblStates where CountryId = @pCountryId order by Name", new { pCountryId });
        }

        public Task<IEnumerable<(int Id, string Name, Guid CRMId, Guid CountryCRMId)>> GetAllForCRMAsync()
        {
            // The unnamed columns fill the tuple by position, so their order must match the
            // tuple's. A null state or country CRM id comes back as the all-zero uuid rather than
            // null. The inner join leaves out states whose country row is missing.
            return Connection.QueryAsync<(int Id, string Name, Guid CRMId, Guid CountryCRMId)>(@"select s.Id, s.Name, coalesce(s.CRMId, '00000000-0000-0000-0000-000000000000'),
    coalesce(c.CRMId, '00000000-0000-0000-0000-000000000000') from NS_TblStates s join NS_TblCountry c on c.Id = s.CountryId order by s.Id");
        }

        public Task<Guid> GetCRMIdAsync(int pId)
        {
            // A null CRMId is returned as the all-zero uuid, the same as in GetAllForCRMAsync.
            return Connection.ExecuteScalarAsync<Guid>("select coalesce(CRMId, '00000000-0000-0000-0000-000000000000') from NS_TblStates where Id = @pId", new { pId });
        }

        public Task SetCRMIdAsync(int pId, Guid pCRMId)
        {
            // Only the CRM id of the one state is changed.
            return Connection.ExecuteAsync("update NS_TblStates set CRMId = @pCRMId where Id = @pId", new { pId, pCRMId });
        }
    }
}

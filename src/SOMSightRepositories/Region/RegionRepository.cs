/*
 * Reads every region, ordered by name, through the connection BaseRepository provides.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories.Region;
using SOMSightModels.Region;
using SOMSightRepositories.Common;

namespace SOMSightRepositories.Region
{
    /// <summary>
    /// RegionRepository: NS_TblRegion
    /// </summary>
    public class RegionRepository : BaseRepository, IRegionRepository
    {
        public RegionRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<RegionDTO>> GetAllAsync()
        {
            // Only Id and RegionName are selected and mapped, with no filter or paging.
            return Connection.QueryAsync<RegionDTO>("select Id, RegionName from NS_TblRegion order by RegionName");
        }
    }
}

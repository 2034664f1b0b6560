/*
 * Lists the module zone ids from NS_tblModuleZone with Dapper, synchronously.
 */
using System.Collections.Generic;
using System.Data.Entity;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// ModuleZoneRepository: NS_tblModuleZone (ModuleZoneEnum)
    /// </summary>
    public class ModuleZoneRepository : BaseRepository, IModuleZoneRepository
    {
        public ModuleZoneRepository(DbContext pContext) : base(pContext)
        {
        }

        public IEnumerable<ModuleZoneDTO> GetAll()
        {
            // Sorted by Id, so the zones always come back in the same order.
            return Connection.Query<ModuleZoneDTO>("select Id from NS_tblModuleZone order by Id");
        }
    }
}

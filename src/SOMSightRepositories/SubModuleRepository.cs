/*
 * Reads a module's sub-modules by id and name through Dapper on the BaseRepository connection.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// SubModuleRepository: the sub-modules (NS_tblSubModule) of a module
    /// </summary>
    public class SubModuleRepository : BaseRepository, ISubModuleRepository
    {
        public SubModuleRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<SubModuleDTO>> GetByModuleIdAsync(int pModuleId)
        {
            // Id is aliased to SubModuleId so it fills the DTO property of that name, and rows are
            // sorted by Id.
            return Connection.QueryAsync<SubModuleDTO>("select Id as SubModuleId, TraslatorAdministrator_NameTextIdent from NS_tblSubModule where ModuleId = @pModuleId order by Id", new { pModuleId });
        }
    }
}

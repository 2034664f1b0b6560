/*
 * Reads and saves the default sub-module a tenant has chosen for a module, one row per module and
 * tenant.
 */
using System;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// ModuleDefaulSubModuleRepository: a tenant's default sub-module of a module (NS_tblModuleDefaultSubModule)
    /// </summary>
    public class ModuleDefaulSubModuleRepository : BaseRepository, IModuleDefaulSubModuleRepository
    {
        public ModuleDefaulSubModuleRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<ModuleDefaultSubModuleDTO> GetAsync(int pModuleId, Guid pTenantId)
        {
            // Null when the tenant has not chosen one.
            return Connection.QueryFirstOrDefaultAsync<ModuleDefaultSubModuleDTO>("select DefaultSubModuleId from NS_tblModuleDefaultSubModule where ModuleId = @pModuleId and TenantId = @pTenantId", new { pModuleId, pTenantId });
        }

        public async Task SaveAsync(int pModuleId, Guid pTenantId, int pDefaultSubModuleId)
        {
            var _args = new { pModuleId, pTenantId, pDefaultSubModuleId };
            // An update that touches no row means none exists yet, so a row is inserted. A second
            // save then updates that row instead of adding a duplicate.
            if (await Connection.ExecuteAsync("update NS_tblModuleDefaultSubModule set DefaultSubModuleId = @pDefaultSubModuleId where ModuleId = @pModuleId and TenantId = @pTenantId", _args) == 0)
                await Connection.ExecuteAsync("insert into NS_tblModuleDefaultSubModule (ModuleId, TenantId, DefaultSubModuleId) values (@pModuleId, @pTenantId, @pDefaultSubModuleId)", _args);
        }
    }
}

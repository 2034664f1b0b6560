using System;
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
    /// ModuleRepository: the modules of NS_tblModule
    /// </summary>
    public class ModuleRepository : BaseRepository, IModuleRepository
    {
        public ModuleRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<ModuleDTO>> GetAllAsync()
        {
            return Connection.QueryAsync<ModuleDTO>("select Id, TraslatorAdministrator_NameTextIdent, TraslatorAdministrator_DescriptionTextIdent, Controller, Action, IsAssessment, IsMeasureMyPlatform, AssessmentTypeId from NS_tblModule order by Id");
        }
    }
}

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

        public ModuleDTO GetByAssessmentId(int pAssessmentTypeId)
        {
            return Connection.QueryFirstOrDefault<ModuleDTO>("select Id, TraslatorAdministrator_NameTextIdent, TraslatorAdministrator_DescriptionTextIdent, Controller, Action, IsAssessment, " +
                "IsMeasureMyPlatform, AssessmentTypeId from NS_tblModule where AssessmentTypeId = @pAssessmentTypeId order by Id limit 1", new { pAssessmentTypeId });
        }

        public void UpdateTextIdents(ModuleDTO pModule)
        {
            Connection.Execute("update NS_tblModule set TraslatorAdministrator_NameTextIdent = @TraslatorAdministrator_NameTextIdent, " +
                "TraslatorAdministrator_DescriptionTextIdent = @TraslatorAdministrator_DescriptionTextIdent where Id = @Id", pModule);
        }

        public Task<IEnumerable<ModuleDTO>> GetAllAsync()
        {
            return Connection.QueryAsync<ModuleDTO>("select Id, TraslatorAdministrator_NameTextIdent, TraslatorAdministrator_DescriptionTextIdent, Controller, Action, IsAssessment, IsMeasureMyPlatform, AssessmentTypeId from NS_tblModule order by Id");
        }
    }
}

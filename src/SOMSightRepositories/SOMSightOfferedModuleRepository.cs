using System;
using System.Collections.Generic;
using System.Data.Entity;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// SOMSightOfferedModuleRepository: the offered modules of NS_TblSOMSightOfferedModule
    /// </summary>
    public class SOMSightOfferedModuleRepository : BaseRepository, ISOMSightOfferedModuleRepository
    {
        public SOMSightOfferedModuleRepository(DbContext pContext) : base(pContext)
        {
        }

        public IEnumerable<SOMSightOfferedModuleDTO> GetByModule(int pModuleId)
        {
            return Connection.Query<SOMSightOfferedModuleDTO>("select Id, ReferedModuleId, AssessmentModeId, TraslatorAdministrator_NameTextIdent from NS_TblSOMSightOfferedModule " +
                "where ReferedModuleId = @pModuleId order by Id", new { pModuleId });
        }

        public void UpdateNameTextIdent(SOMSightOfferedModuleDTO pOfferedModule)
        {
            Connection.Execute("update NS_TblSOMSightOfferedModule set TraslatorAdministrator_NameTextIdent = @TraslatorAdministrator_NameTextIdent where Id = @Id",
                new { pOfferedModule.Id, pOfferedModule.TraslatorAdministrator_NameTextIdent });
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels.DTOs;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// AssessmentSummaryRepository: NS_TblAssessmentSummary, or with pIsTemp NS_TblAssessmentSummaryTemp
    /// </summary>
    public class AssessmentSummaryRepository : BaseRepository, IAssessmentSummaryRepository
    {
        private const string SELECT = @"select s.*, t.TranslatorAdministratorTI as AssessmentTypeTraslatorTI, t.IconName, t.IsIndustryInsights,
    (select m.TraslatorAdministrator_DescriptionTextIdent from NS_tblModule m where m.AssessmentTypeId = t.Id order by m.Id limit 1) as AssessmentDescriptionTranslatorTI,
    (select l.TranslatorTI from NS_TblMaturityLevel l where l.Code = s.GlobalMaturityLevelId limit 1) as GlobalMaturityLevelTranslatorTI
from NS_TblAssessmentSummary{0} s join NS_TblAssessmentType t on t.Id = s.AssessmentTypeId ";
        private const string BY_VERSION = "where s.UserId = @pUserId and s.AssessmentTypeId = @pAssessmentTypeId and s.AssessmentVersion = @pAssessmentVersion and s.AssessmentMode = @pAssessmentMode";

        public AssessmentSummaryRepository(DbContext pContext) : base(pContext)
        {
        }

        private static string Sql(string pSql, bool pIsTemp)
        {
            return string.Format(pSql, pIsTemp ? "Temp" : string.Empty);
        }

        public Task<IEnumerable<AssessmentSummaryDTO>> GetAllAsync(Guid pTenantId, Guid pUserId, bool pIsTemp)
        {
            return Connection.QueryAsync<AssessmentSummaryDTO>(Sql(SELECT + "where s.TenantId = @pTenantId and s.UserId = @pUserId order by s.AssessmentTypeId, s.AssessmentMode, s.AssessmentVersion", pIsTemp), new { pTenantId, pUserId });
        }

        public AssessmentSummaryDTO Get(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, bool pIsTemp)
        {
            return Connection.QueryFirstOrDefault<AssessmentSummaryDTO>(Sql(SELECT + BY_VERSION, pIsTemp), new { pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode });
        }

        /// <summary>
        /// Sets on one summary what pSet says (a fixed SQL assignment, its value as @pValue)
        /// </summary>
        public Task UpdateAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, string pSet, object pValue = null)
        {
            return Connection.ExecuteAsync("update NS_TblAssessmentSummary s set " + pSet + " " + BY_VERSION, new { pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, pValue });
        }
    }
}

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
    /// AssessmentSummaryRepository: the summaries of NS_TblAssessmentSummary with their type and global maturity level
    /// </summary>
    public class AssessmentSummaryRepository : BaseRepository, IAssessmentSummaryRepository
    {
        public AssessmentSummaryRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<AssessmentSummaryDTO>> GetAsync(Guid? pTenantId, Guid pUserId, int? pAssessmentTypeId = null, int? pAssessmentVersion = null, int? pAssessmentMode = null)
        {
            return Connection.QueryAsync<AssessmentSummaryDTO>(@"select s.Id, s.UserId, s.AssessmentTypeId, s.AssessmentVersion, s.AssessmentMode, s.GlobalMaturityLevelId,
    s.ResponseStartDate, s.ResponseEndDate, s.RelatedBasicAssessmentVersion, s.HasAdvancedRecommendations, s.RecommendationsRoute,
    t.TranslatorAdministratorTI as AssessmentTypeTraslatorTI, t.IconName, t.IsIndustryInsights, m.TranslatorAdministratorTI as GlobalMaturityLevelTranslatorTI
from NS_TblAssessmentSummary s
join NS_TblAssessmentType t on t.Id = s.AssessmentTypeId
left join NS_TblMaturityLevel m on m.Code = s.GlobalMaturityLevelId
where s.UserId = @pUserId and (@pTenantId is null or s.TenantId = @pTenantId) and (@pAssessmentTypeId is null or s.AssessmentTypeId = @pAssessmentTypeId)
    and (@pAssessmentVersion is null or s.AssessmentVersion = @pAssessmentVersion) and (@pAssessmentMode is null or s.AssessmentMode = @pAssessmentMode)
order by s.AssessmentTypeId, s.AssessmentMode, s.AssessmentVersion", new { pTenantId, pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode });
        }

        /// <summary>
        /// Sets the columns pSet names (a fixed SQL assignment, its value as @pValue) on one summary
        /// </summary>
        public Task UpdateAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, string pSet, object pValue = null)
        {
            return Connection.ExecuteAsync("update NS_TblAssessmentSummary set " + pSet + @" where UserId = @pUserId and AssessmentTypeId = @pAssessmentTypeId
    and AssessmentVersion = @pAssessmentVersion and AssessmentMode = @pAssessmentMode", new { pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, pValue });
        }
    }
}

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
    /// AssessmentSummaryRepository: the assessments of the users (NS_TblAssessmentSummary)
    /// </summary>
    public class AssessmentSummaryRepository : BaseRepository, IAssessmentSummaryRepository
    {
        public AssessmentSummaryRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<AssessmentSummaryDTO>> GetByUserAsync(Guid pTenantId, Guid pUserId)
        {
            return Connection.QueryAsync<AssessmentSummaryDTO>(@"select s.Id, s.UserId, s.AssessmentTypeId, s.AssessmentMode, t.IsIndustryInsights, t.TranslatorAdministratorTI as AssessmentTypeTraslatorTI
from NS_TblAssessmentSummary s left join NS_TblAssessmentType t on t.Id = s.AssessmentTypeId where s.TenantId = @pTenantId and s.UserId = @pUserId", new { pTenantId, pUserId });
        }
    }
}

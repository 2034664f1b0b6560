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
    /// RecommendationRepository
    /// </summary>
    public class RecommendationRepository : BaseRepository, IRecommendationRepository
    {
        public RecommendationRepository(DbContext pContext) : base(pContext)
        {
        }

        /// <summary>
        /// The recommendations of a type and mode for the maturity level of the code (A, B, C)
        /// </summary>
        public Task<IEnumerable<RecommendationDTO>> GetByMaturityLevelAsync(int pAssessmentTypeId, int pAssessmentMode, string pMaturityLevelCode)
        {
            return Connection.QueryAsync<RecommendationDTO>(@"select r.TextTranslationsTI from NS_TblRecommendation r
join NS_TblMaturityLevel m on m.Id = r.MaturityLevelId
where r.AssessmentTypeId = @pAssessmentTypeId and r.AssessmentMode = @pAssessmentMode and m.Code = @pMaturityLevelCode order by r.DisplayOrder, r.Id", new { pAssessmentTypeId, pAssessmentMode, pMaturityLevelCode });
        }
    }
}

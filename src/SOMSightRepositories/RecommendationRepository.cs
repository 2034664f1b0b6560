/*
 * Keeps recommendation texts by assessment type, mode and maturity level, using Dapper SQL. Paged
 * reads and counts share one WHERE and pass the same four filter values, so totals match pages.
 * Edits change only level, order and text, and they record the update stamp.
 * GetByMaturityLevelAsync serves lookups by level code instead of by level id.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightModels.DTOs;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// RecommendationRepository: the recommendations of NS_TblRecommendation, by assessment type, mode and maturity level
    /// </summary>
    public class RecommendationRepository : BaseRepository, IRecommendationRepository
    {
        /// <summary>
        /// The shared column list is used for both paged and single-row reads.
        /// </summary>
        private const string SELECT = "select Id, AssessmentTypeId, AssessmentMode, MaturityLevelId, DisplayOrder, TextTranslationsTI, CreatedDate, CreatedById, UpdatedDate, UpdatedById from NS_TblRecommendation ";
        /// <summary>
        /// Type and mode must always match. A MaturityLevelId of 0 means every level, and a null
        /// text skips the case-insensitive substring filter.
        /// </summary>
        private const string WHERE = "where AssessmentTypeId = @AssessmentTypeId and AssessmentMode = @AssessmentMode and (@MaturityLevelId = 0 or MaturityLevelId = @MaturityLevelId) " +
            "and (@TextTranslationsTI is null or TextTranslationsTI ilike '%' || @TextTranslationsTI || '%') ";

        public RecommendationRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<NS_TblRecommendation>> GetPageAsync(int pPage, int pPageSize, NS_TblRecommendation pFilter)
        {
            // Pages start at 1: page 2 with size 10 gives offset 10. DisplayOrder orders rows
            // within a level, and Id keeps rows with equal order stable.
            return Connection.QueryAsync<NS_TblRecommendation>(SELECT + WHERE + "order by MaturityLevelId, DisplayOrder, Id limit @pPageSize offset @pOffset",
                new { pFilter.AssessmentTypeId, pFilter.AssessmentMode, pFilter.MaturityLevelId, pFilter.TextTranslationsTI, pPageSize, pOffset = (pPage - 1) * pPageSize });
        }

        public Task<int> CountAsync(NS_TblRecommendation pFilter)
        {
            // The same filter fields are bound as in GetPageAsync, so the count covers exactly the
            // rows being paged.
            return Connection.ExecuteScalarAsync<int>("select count(*) from NS_TblRecommendation " + WHERE,
                new { pFilter.AssessmentTypeId, pFilter.AssessmentMode, pFilter.MaturityLevelId, pFilter.TextTranslationsTI });
        }

        public Task<NS_TblRecommendation> GetByIdAsync(int pId)
        {
            // Returns null when the id does not exist.
            return Connection.QueryFirstOrDefaultAsync<NS_TblRecommendation>(SELECT + "where Id = @pId", new { pId });
        }

        public Task InsertAsync(NS_TblRecommendation pRecommendation)
        {
            // CreatedDate and CreatedById come from the object, not from the database clock.
            return Connection.ExecuteAsync("insert into NS_TblRecommendation (AssessmentTypeId, AssessmentMode, MaturityLevelId, DisplayOrder, TextTranslationsTI, CreatedDate, CreatedById) " +
                "values (@AssessmentTypeId, @AssessmentMode, @MaturityLevelId, @DisplayOrder, @TextTranslationsTI, @CreatedDate, @CreatedById)", pRecommendation);
        }

        public Task UpdateAsync(NS_TblRecommendation pRecommendation)
        {
            // Type, mode and the creation stamp are left as they were.
            return Connection.ExecuteAsync("update NS_TblRecommendation set MaturityLevelId = @MaturityLevelId, DisplayOrder = @DisplayOrder, TextTranslationsTI = @TextTranslationsTI, " +
                "UpdatedDate = @UpdatedDate, UpdatedById = @UpdatedById where Id = @Id", pRecommendation);
        }

        public async Task<bool> DeleteAsync(int pId)
        {
            // True only when a row was actually removed.
            return await Connection.ExecuteAsync("delete from NS_TblRecommendation where Id = @pId", new { pId }) > 0;
        }

        /// <summary>
        /// The recommendations of a type and mode for the maturity level of the code (A, B, C)
        /// </summary>
        public Task<IEnumerable<RecommendationDTO>> GetByMaturityLevelAsync(int pAssessmentTypeId, int pAssessmentMode, string pMaturityLevelCode)
        {
            // Only the text is read. A level code with no matching NS_TblMaturityLevel row returns
            // an empty list.
            return Connection.QueryAsync<RecommendationDTO>(@"select r.TextTranslationsTI from NS_TblRecommendation r
join NS_TblMaturityLevel m on m.Id = r.MaturityLevelId
where r.AssessmentTypeId = @pAssessmentTypeId and r.AssessmentMode = @pAssessmentMode and m.Code = @pMaturityLevelCode order by r.DisplayOrder, r.Id", new { pAssessmentTypeId, pAssessmentMode, pMaturityLevelCode });
        }
    }
}

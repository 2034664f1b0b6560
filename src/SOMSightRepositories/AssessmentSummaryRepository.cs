/*
 * Reads and writes versioned assessment summaries and their answers with Dapper on PostgreSQL; SQL
 * with {0} after a table name goes through Sql, which picks the Temp tables when pIsTemp is true.
 * A summary is started by AddFirstBasicVersionsAsync or GetOrAddNextVersion, filled by
 * SaveAnswersAsync while ResponseEndDate is null, and closed by FinishAsync. After that,
 * GetOrAddNextVersion can start the next version of that type and mode. Temp summaries keep one
 * row per temporary user and type.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightModels.DTOs;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// AssessmentSummaryRepository: NS_TblAssessmentSummary and NS_TblAssessmentAnswer, or with pIsTemp their Temp tables
    /// </summary>
    public class AssessmentSummaryRepository : BaseRepository, IAssessmentSummaryRepository
    {
        /// <summary>
        /// Adds to every summary column its type's TranslatorAdministratorTI, IconName and
        /// IsIndustryInsights, the lowest-Id module's description and the level text matching
        /// GlobalMaturityLevelId by Code; the inner join drops summaries without a type row.
        /// </summary>
        private const string SELECT = @"select s.*, t.TranslatorAdministratorTI as AssessmentTypeTraslatorTI, t.IconName, t.IsIndustryInsights,
    (select m.TraslatorAdministrator_DescriptionTextIdent from NS_tblModule m where m.AssessmentTypeId = t.Id order by m.Id limit 1) as AssessmentDescriptionTranslatorTI,
    (select l.TranslatorTI from NS_TblMaturityLevel l where l.Code = s.GlobalMaturityLevelId limit 1) as GlobalMaturityLevelTranslatorTI
from NS_TblAssessmentSummary{0} s join NS_TblAssessmentType t on t.Id = s.AssessmentTypeId ";
        /// <summary>
        /// Picks one summary by user, type, version and mode.
        /// </summary>
        private const string BY_VERSION = "where s.UserId = @pUserId and s.AssessmentTypeId = @pAssessmentTypeId and s.AssessmentVersion = @pAssessmentVersion and s.AssessmentMode = @pAssessmentMode";

        public AssessmentSummaryRepository(DbContext pContext) : base(pContext)
        {
        }

        private static string Sql(string pSql, bool pIsTemp)
        {
            // Sql(SELECT, true) reads NS_TblAssessmentSummaryTemp, while tables without {0}, such
            // as NS_TblAssessmentType, stay unchanged. A literal brace in the SQL would break
            // string.Format.
            return string.Format(pSql, pIsTemp ? "Temp" : string.Empty);
        }

        public Task<IEnumerable<AssessmentSummaryDTO>> GetAllAsync(Guid pTenantId, Guid pUserId, bool pIsTemp)
        {
            // Ordered by type, then mode, then version.
            return Connection.QueryAsync<AssessmentSummaryDTO>(Sql(SELECT + "where s.TenantId = @pTenantId and s.UserId = @pUserId order by s.AssessmentTypeId, s.AssessmentMode, s.AssessmentVersion", pIsTemp), new { pTenantId, pUserId });
        }

        public Task<AssessmentSummaryDTO> GetByIdAsync(int pId, bool pIsTemp)
        {
            return Connection.QueryFirstOrDefaultAsync<AssessmentSummaryDTO>(Sql(SELECT + "where s.Id = @pId", pIsTemp), new { pId });
        }

        public AssessmentSummaryDTO Get(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, bool pIsTemp)
        {
            // Synchronous; returns null when that version does not exist.
            return Connection.QueryFirstOrDefault<AssessmentSummaryDTO>(Sql(SELECT + BY_VERSION, pIsTemp), new { pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode });
        }

        /// <summary>
        /// Gives the user version 1 of the basic mode of every assessment type that has none
        /// </summary>
        public Task AddFirstBasicVersionsAsync(Guid pUserId)
        {
            // The cross join gives one candidate per type. not exists skips types that have any
            // basic summary, so reruns add nothing, and an unknown user inserts nothing.
            return Connection.ExecuteAsync(@"insert into NS_TblAssessmentSummary (UserId, TenantId, AssessmentTypeId, AssessmentMode, AssessmentVersion)
select u.Id, u.TenantId, t.Id, 0, 1 from NS_TblUser u cross join NS_TblAssessmentType t
where u.Id = @pUserId and not exists (select 1 from NS_TblAssessmentSummary s where s.UserId = u.Id and s.AssessmentTypeId = t.Id and s.AssessmentMode = 0)", new { pUserId });
        }

        /// <summary>
        /// The summary of this version; a missing one is started when it is the next version and every earlier one is finished
        /// (an advanced one relates to the last finished basic version)
        /// </summary>
        public AssessmentSummaryDTO GetOrAddNextVersion(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode)
        {
            // Inserts only if the type exists, the version is one past the highest in that mode (1
            // when there is none), and no summary in that mode is unfinished. Example: with basic
            // 1 and 2 finished, advanced 1 gets RelatedBasicAssessmentVersion 2, and asking for
            // advanced 2 while 1 is open adds nothing.
            Connection.Execute(@"insert into NS_TblAssessmentSummary (UserId, TenantId, AssessmentTypeId, AssessmentMode, AssessmentVersion, RelatedBasicAssessmentVersion)
select @pUserId, @pTenantId, t.Id, @pAssessmentMode, @pAssessmentVersion, case when @pAssessmentMode = 0 then 0 else coalesce((select max(b.AssessmentVersion) from NS_TblAssessmentSummary b
    where b.UserId = @pUserId and b.AssessmentTypeId = t.Id and b.AssessmentMode = 0 and b.ResponseEndDate is not null), 0) end
from NS_TblAssessmentType t where t.Id = @pAssessmentTypeId
and @pAssessmentVersion = 1 + coalesce((select max(s.AssessmentVersion) from NS_TblAssessmentSummary s where s.UserId = @pUserId and s.AssessmentTypeId = t.Id and s.AssessmentMode = @pAssessmentMode), 0)
and not exists (select 1 from NS_TblAssessmentSummary s where s.UserId = @pUserId and s.AssessmentTypeId = t.Id and s.AssessmentMode = @pAssessmentMode and s.ResponseEndDate is null)",
                new { pUserId, pTenantId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode });
            // Reads the real table, never Temp, and returns null when nothing matched and none
            // existed.
            return Get(pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, false);
        }

        public async Task<AssessmentSummaryDTO> GetOrAddTempAsync(Guid pTenantId, int pAssessmentTypeId, Guid pTempUserId)
        {
            // Adds a row only when this temp user has none for the type.
            await Connection.ExecuteAsync(@"insert into NS_TblAssessmentSummaryTemp (UserId, TenantId, AssessmentTypeId) select @pTempUserId, @pTenantId, @pAssessmentTypeId
where not exists (select 1 from NS_TblAssessmentSummaryTemp where UserId = @pTempUserId and AssessmentTypeId = @pAssessmentTypeId)", new { pTenantId, pAssessmentTypeId, pTempUserId });
            // The lookup wants version 1 in basic mode, which the insert leaves to the table's
            // defaults, so those defaults must supply them.
            return Get(pTempUserId, pAssessmentTypeId, 1, (int)AssessmentModes.Basic, true);
        }

        /// <summary>
        /// The questions of the summary's type and mode in display order, each with its options and the answer saved on the summary
        /// </summary>
        public async Task<IEnumerable<AssessmentQuestionDTO>> GetQuestionsAsync(AssessmentSummaryDTO pSummary, bool pIsTemp)
        {
            const string QUESTIONS = " from NS_TblAssessmentQuestion q where q.AssessmentTypeId = @AssessmentTypeId and q.AssessmentMode = @AssessmentMode";
            // Replace puts a left join before where, so unanswered questions come back with null
            // selections. Dapper fills @Id, @AssessmentTypeId and @AssessmentMode from pSummary,
            // and both queries share one round trip.
            using (var _reader = await Connection.QueryMultipleAsync(Sql(@"select q.Id, q.DisplayOrder, q.TranslatorAdministratorText, a.MaturityLevelId as SelectedMaturityLevelId,
    a.AssessmentQuestionOptionId as SelectedOptionId" + QUESTIONS.Replace(" where", " left join NS_TblAssessmentAnswer{0} a on a.AssessmentQuestionId = q.Id and a.AssessmentSummaryId = @Id where") + @" order by q.DisplayOrder, q.Id;
select o.Id, o.AssessmentQuestionId, o.MaturityLevelId, o.TranslatorAdministratorText from NS_TblAssessmentQuestionOption o where o.AssessmentQuestionId in (select q.Id" + QUESTIONS + ") order by o.DisplayOrder, o.Id", pIsTemp), pSummary))
            {
                // Results are read in query order: questions first, then options.
                var _questions = (await _reader.ReadAsync<AssessmentQuestionDTO>()).ToList();
                var _options = (await _reader.ReadAsync<AssessmentQuestionOptionsDTO>()).ToLookup(x => x.AssessmentQuestionId);
                // A lookup yields an empty sequence for a missing key, so a question without
                // options gets an empty list.
                _questions.ForEach(x => x.AssessmentQuestionOptions = _options[x.Id].ToList());
                return _questions;
            }
        }

        /// <summary>
        /// Replaces the answers of an unfinished summary of the user by the chosen options of its type and mode (each keeps its
        /// option's maturity level); a user's summary is in progress from its first save
        /// </summary>
        public Task SaveAnswersAsync(int pSummaryId, Guid pUserId, int[] pOptionIds, bool pIsTemp)
        {
            // Guards both delete and insert: a finished summary, or another user's, matches no
            // row, so its answers stay as they are.
            const string SUMMARY = " NS_TblAssessmentSummary{0} s where s.Id = @pSummaryId and s.UserId = @pUserId and s.ResponseEndDate is null";
            // Deleting first lets the new choices replace the old ones. Options outside the
            // summary's type and mode are ignored. any() matches each option row once, so a
            // repeated id adds one answer, and an empty array only clears. ResponseStartDate is
            // set on the first non-temp save; a finished summary already has one from FinishAsync.
            return Connection.ExecuteAsync(Sql("delete from NS_TblAssessmentAnswer{0} a using" + SUMMARY + @" and a.AssessmentSummaryId = s.Id;
insert into NS_TblAssessmentAnswer{0} (AssessmentSummaryId, AssessmentQuestionId, AssessmentQuestionOptionId, MaturityLevelId)
select s.Id, o.AssessmentQuestionId, o.Id, o.MaturityLevelId from NS_TblAssessmentQuestionOption o join NS_TblAssessmentQuestion q on q.Id = o.AssessmentQuestionId
cross join" + SUMMARY + " and q.AssessmentTypeId = s.AssessmentTypeId and q.AssessmentMode = s.AssessmentMode and o.Id = any(@pOptionIds);" +
                (pIsTemp ? string.Empty : "update NS_TblAssessmentSummary set ResponseStartDate = now() where Id = @pSummaryId and UserId = @pUserId and ResponseStartDate is null"), pIsTemp),
                new { pSummaryId, pUserId, pOptionIds });
        }

        public Task FinishAsync(int pSummaryId, Guid pUserId, int? pMaturityLevelId, bool pIsTemp)
        {
            // Stores the level's Code, not its Id; a null or unknown pMaturityLevelId sets
            // GlobalMaturityLevelId to null. Only the user's unfinished summary changes, so
            // repeating the call does nothing, and a still-empty ResponseStartDate gets the finish
            // time.
            return Connection.ExecuteAsync(Sql(@"update NS_TblAssessmentSummary{0} set ResponseEndDate = now(), ResponseStartDate = coalesce(ResponseStartDate, now()),
    GlobalMaturityLevelId = (select Code from NS_TblMaturityLevel where Id = @pMaturityLevelId) where Id = @pSummaryId and UserId = @pUserId and ResponseEndDate is null", pIsTemp),
                new { pSummaryId, pUserId, pMaturityLevelId });
        }

        /// <summary>
        /// Sets on one summary what pSet says (a fixed SQL assignment, its value as @pValue)
        /// </summary>
        public Task UpdateAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, string pSet, object pValue = null)
        {
            // PostgreSQL rejects qualified SET targets, so pSet names bare columns, as in
            // "ResponseEndDate = @pValue"; only the real table is updated.
            return Connection.ExecuteAsync("update NS_TblAssessmentSummary s set " + pSet + " " + BY_VERSION, new { pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, pValue });
        }
    }
}

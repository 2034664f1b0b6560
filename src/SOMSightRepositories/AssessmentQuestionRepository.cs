/*
 * Reads and writes assessment questions and their options with Dapper on the inherited Connection,
 * in PostgreSQL SQL. Paging and counting share one WHERE, so counts match pages. Saving runs in
 * one transaction, storing the basic question and then a single follow-up that holds the advanced
 * options. Deleting removes a question, its follow-ups and all their options in one statement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightModels.Assessments;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// AssessmentQuestionRepository: the questions of NS_TblAssessmentQuestion (AssessmentMode 0 basic, 1 the advanced
    /// follow-up of RelatedQuestionId) and their options of NS_TblAssessmentQuestionOption, each scored by a maturity level
    /// </summary>
    public class AssessmentQuestionRepository : BaseRepository, IAssessmentQuestionRepository
    {
        /// <summary>
        /// Aliased q and ending in a space, so clauses can be appended directly.
        /// </summary>
        private const string SELECT = "select Id, AssessmentTypeId, AssessmentMode, DisplayOrder, TranslatorAdministratorText, RelatedQuestionId from NS_TblAssessmentQuestion q ";
        private const string WHERE = "where AssessmentTypeId = @pAssessmentTypeId and AssessmentMode = @AssessmentMode and (@TranslatorAdministratorText is null or TranslatorAdministratorText ilike '%' || @TranslatorAdministratorText || '%') ";
        private const string OPTIONS = "select Id, AssessmentQuestionId, MaturityLevelId, DisplayOrder, TranslatorAdministratorText from NS_TblAssessmentQuestionOption where AssessmentQuestionId = @pQuestionId order by DisplayOrder, Id";

        public AssessmentQuestionRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<NS_TblAssessmentQuestion>> GetPageAsync(int pPage, int pPageSize, int pAssessmentTypeId, NS_TblAssessmentQuestion pFilter)
        {
            // pPage counts from 1: page 3 of size 10 gives offset 20, which is rows 21 to 30.
            // pFilter must be non-null.
            return Connection.QueryAsync<NS_TblAssessmentQuestion>(SELECT + WHERE + "order by DisplayOrder, Id limit @pPageSize offset @pOffset",
                new { pAssessmentTypeId, pFilter.AssessmentMode, pFilter.TranslatorAdministratorText, pPageSize, pOffset = (pPage - 1) * pPageSize });
        }

        public Task<int> CountAsync(int pAssessmentTypeId, NS_TblAssessmentQuestion pFilter)
        {
            // Same WHERE and arguments as GetPageAsync, so this is the total across its pages.
            return Connection.ExecuteScalarAsync<int>("select count(*) from NS_TblAssessmentQuestion " + WHERE, new { pAssessmentTypeId, pFilter.AssessmentMode, pFilter.TranslatorAdministratorText });
        }

        public async Task<NS_TblAssessmentQuestion> GetByIdAsync(int pId)
        {
            var _question = await Connection.QueryFirstOrDefaultAsync<NS_TblAssessmentQuestion>(SELECT + "where Id = @pId", new { pId });
            // A missing Id returns null without querying options.
            if (_question != null)
                _question.AssessmentQuestionOptions = (await GetOptionsAsync(pId)).ToList();
            return _question;
        }

        public Task<NS_TblAssessmentQuestion> GetByRelatedQuestionIdAsync(int pQuestionId, int pMaturityLevelId)
        {
            // The follow-up of pQuestionId offering an option at that maturity level; with several
            // the lowest Id wins, and with none the result is null.
            return Connection.QueryFirstOrDefaultAsync<NS_TblAssessmentQuestion>(SELECT + "where RelatedQuestionId = @pQuestionId and exists " +
                "(select 1 from NS_TblAssessmentQuestionOption o where o.AssessmentQuestionId = q.Id and o.MaturityLevelId = @pMaturityLevelId) order by Id limit 1", new { pQuestionId, pMaturityLevelId });
        }

        public Task<IEnumerable<NS_TblAssessmentQuestion>> SearchAdvancedAsync(string pTextIdentifier, int pAssessmentTypeId)
        {
            // A null text becomes "", which matches every advanced question of the type; at most
            // 20 rows, lowest Ids first.
            return Connection.QueryAsync<NS_TblAssessmentQuestion>(SELECT + "where AssessmentMode = 1 and AssessmentTypeId = @pAssessmentTypeId and TranslatorAdministratorText ilike '%' || @pTextIdentifier || '%' order by Id limit 20",
                new { pTextIdentifier = pTextIdentifier ?? "", pAssessmentTypeId });
        }

        public Task<IEnumerable<NS_TblAssessmentQuestionOption>> GetOptionsAsync(int pQuestionId)
        {
            return Connection.QueryAsync<NS_TblAssessmentQuestionOption>(OPTIONS, new { pQuestionId });
        }

        public IEnumerable<AssessmentOptionsVM> GetOptionsWithAdvanced(int pQuestionId)
        {
            // Options of the question and of its follow-ups; IsAdvanced is mode = 1, and false
            // sorts before true, so basic options come first.
            return Connection.Query<AssessmentOptionsVM>("select o.Id, o.MaturityLevelId, o.TranslatorAdministratorText, q.AssessmentMode = 1 as IsAdvanced from NS_TblAssessmentQuestionOption o " +
                "join NS_TblAssessmentQuestion q on q.Id = o.AssessmentQuestionId where q.Id = @pQuestionId or q.RelatedQuestionId = @pQuestionId order by IsAdvanced, o.DisplayOrder, o.Id", new { pQuestionId });
        }

        public async Task SaveAsync(Guid pUserId, NS_TblAssessmentQuestion pQuestion, List<NS_TblAssessmentQuestionOption> pOptions, List<NS_TblAssessmentQuestionOption> pAdvancedOptions)
        {
            // Blank-text advanced options are dropped; if none remain, any existing follow-up is
            // left untouched.
            var _advanced = (pAdvancedOptions ?? new List<NS_TblAssessmentQuestionOption>()).Where(x => !string.IsNullOrWhiteSpace(x.TranslatorAdministratorText)).ToList();
            // BeginTransaction needs an open connection.
            if (Connection.State != ConnectionState.Open) Connection.Open();
            using (var _tx = Connection.BeginTransaction())
            {
                // Saved first, since a new question gets its Id only from the insert and the
                // follow-up needs it.
                var _id = await SaveQuestionAsync(pUserId, pQuestion, pOptions, _tx);
                if (_advanced.Count > 0)
                {
                    // Reuses the lowest-Id follow-up, read inside the transaction, or else builds
                    // a new advanced one.
                    var _followUp = await Connection.QueryFirstOrDefaultAsync<NS_TblAssessmentQuestion>(SELECT + "where RelatedQuestionId = @_id order by Id limit 1", new { _id }, _tx)
                        ?? new NS_TblAssessmentQuestion { AssessmentMode = (int)AssessmentModes.Advanced, RelatedQuestionId = _id };
                    // Copied from the basic question; the type only takes effect when the
                    // follow-up is inserted.
                    _followUp.AssessmentTypeId = pQuestion.AssessmentTypeId;
                    _followUp.DisplayOrder = pQuestion.DisplayOrder;
                    _followUp.TranslatorAdministratorText = pQuestion.TranslatorAdministratorText;
                    await SaveQuestionAsync(pUserId, _followUp, _advanced, _tx);
                }
                // Reached only if both saves succeed; otherwise disposing the uncommitted
                // transaction rolls everything back.
                _tx.Commit();
            }
        }

        private async Task<int> SaveQuestionAsync(Guid pUserId, NS_TblAssessmentQuestion pQuestion, List<NS_TblAssessmentQuestionOption> pOptions, IDbTransaction pTx)
        {
            var _id = pQuestion.Id;
            var _args = new { pQuestion.Id, pQuestion.AssessmentTypeId, pQuestion.AssessmentMode, pQuestion.DisplayOrder, pQuestion.TranslatorAdministratorText, pQuestion.RelatedQuestionId, pUserId };
            // Id 0 inserts and takes the generated Id; otherwise only DisplayOrder, text and the
            // update audit columns change, never type, mode or RelatedQuestionId.
            if (_id == 0)
                _id = await Connection.ExecuteScalarAsync<int>("insert into NS_TblAssessmentQuestion (AssessmentTypeId, AssessmentMode, DisplayOrder, TranslatorAdministratorText, RelatedQuestionId, CreatedById) " +
                    "values (@AssessmentTypeId, @AssessmentMode, @DisplayOrder, @TranslatorAdministratorText, @RelatedQuestionId, @pUserId) returning Id", _args, pTx);
            else
                await Connection.ExecuteAsync("update NS_TblAssessmentQuestion set DisplayOrder = @DisplayOrder, TranslatorAdministratorText = @TranslatorAdministratorText, " +
                    "UpdatedById = @pUserId, UpdatedDate = now() where Id = @Id", _args, pTx);
            var _order = 0;
            // Blank-text options are skipped and the rest renumbered from 1 in list order, so [A,
            // blank, B] stores A as 1 and B as 2; options not listed stay stored.
            foreach (var _option in (pOptions ?? new List<NS_TblAssessmentQuestionOption>()).Where(x => !string.IsNullOrWhiteSpace(x.TranslatorAdministratorText)))
            {
                var _optionArgs = new { _option.Id, AssessmentQuestionId = _id, _option.MaturityLevelId, DisplayOrder = ++_order, _option.TranslatorAdministratorText };
                // Option Id 0 inserts; any other Id updates that option only when it belongs to
                // this question.
                await Connection.ExecuteAsync(_option.Id == 0
                    ? "insert into NS_TblAssessmentQuestionOption (AssessmentQuestionId, MaturityLevelId, DisplayOrder, TranslatorAdministratorText) values (@AssessmentQuestionId, @MaturityLevelId, @DisplayOrder, @TranslatorAdministratorText)"
                    : "update NS_TblAssessmentQuestionOption set MaturityLevelId = @MaturityLevelId, DisplayOrder = @DisplayOrder, TranslatorAdministratorText = @TranslatorAdministratorText where Id = @Id and AssessmentQuestionId = @AssessmentQuestionId",
                    _optionArgs, pTx);
            }
            return _id;
        }

        public async Task<bool> DeleteAsync(int pId)
        {
            try
            {
                // Data-modifying CTEs in one statement: f collects the question and its
                // follow-ups, o deletes their options, a deletes the follow-ups, and the main part
                // deletes the question. All share one snapshot, so f sees rows the others delete;
                // the count, and so true, covers only the main question.
                return await Connection.ExecuteAsync(
                    "with f as (select Id from NS_TblAssessmentQuestion where Id = @pId or RelatedQuestionId = @pId), " +
                    "o as (delete from NS_TblAssessmentQuestionOption where AssessmentQuestionId in (select Id from f)), " +
                    "a as (delete from NS_TblAssessmentQuestion where RelatedQuestionId = @pId) " +
                    "delete from NS_TblAssessmentQuestion where Id = @pId", new { pId }) > 0;
            }
            catch (Npgsql.PostgresException)
            {
                // Any PostgreSQL error yields false, and the single statement then deletes
                // nothing.
                return false;
            }
        }
    }
}

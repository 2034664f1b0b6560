/*
 * Reads and writes assessment types with Dapper over the inherited Connection. The page and count
 * queries share one id and name filter, so a count always matches its pages. Creating a type also
 * creates, in one statement, its assessment module and two offered-module rows. Deleting removes
 * those rows and the type's recommendations as well, but only while no question refers to the
 * type.
 */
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
    /// AssessmentTypeRepository: the assessment types of NS_TblAssessmentType and the module rows each one creates
    /// </summary>
    public class AssessmentTypeRepository : BaseRepository, IAssessmentTypeRepository
    {
        private const string SELECT = "select Id, TranslatorAdministratorTI, IsFree, IsIndustryInsights, BackgroudImage, IconLanding, IconName from NS_TblAssessmentType ";
        /// <summary>
        /// An Id of 0 or a null name switches that condition off; otherwise the name matches as a
        /// case-insensitive substring.
        /// </summary>
        private const string WHERE = "where (@Id = 0 or Id = @Id) and (@TranslatorAdministratorTI is null or TranslatorAdministratorTI ilike '%' || @TranslatorAdministratorTI || '%') ";

        public AssessmentTypeRepository(DbContext pContext) : base(pContext)
        {
        }

        public IEnumerable<NS_TblAssessmentType> GetAll()
        {
            return Connection.Query<NS_TblAssessmentType>(SELECT + "order by Id");
        }

        public Task<NS_TblAssessmentType> GetByIdAsync(int pId)
        {
            return Connection.QueryFirstOrDefaultAsync<NS_TblAssessmentType>(SELECT + "where Id = @pId", new { pId });
        }

        public Task<IEnumerable<NS_TblAssessmentType>> GetPageAsync(int pPage, int pPageSize, NS_TblAssessmentType pFilter)
        {
            // Pages count from 1, so page 3 of size 10 gives offset 20, which is rows 21 to 30 by
            // id. pFilter must not be null.
            return Connection.QueryAsync<NS_TblAssessmentType>(SELECT + WHERE + "order by Id limit @pPageSize offset @pOffset",
                new { pFilter.Id, pFilter.TranslatorAdministratorTI, pPageSize, pOffset = (pPage - 1) * pPageSize });
        }

        public Task<int> CountAsync(NS_TblAssessmentType pFilter)
        {
            return Connection.ExecuteScalarAsync<int>("select count(*) from NS_TblAssessmentType " + WHERE, new { pFilter.Id, pFilter.TranslatorAdministratorTI });
        }

        public Task InsertAsync(NS_TblAssessmentType pType, string pModuleNameTI, string pModuleDescriptionTI, string pModuleNameBasicTI, string pModuleNameAdvancedTI)
        {
            // Each CTE passes its new Id on. The type id becomes the module's AssessmentTypeId,
            // and the module id is inserted twice: once with mode 0 and the basic name, once with
            // mode 1 and the advanced name. As one statement, the three inserts stand or fail
            // together. Images are not stored here.
            return Connection.ExecuteAsync(
                "with t as (insert into NS_TblAssessmentType (TranslatorAdministratorTI, IsFree) values (@TranslatorAdministratorTI, @IsFree) returning Id), " +
                "m as (insert into NS_tblModule (TraslatorAdministrator_NameTextIdent, TraslatorAdministrator_DescriptionTextIdent, Controller, Action, IsAssessment, AssessmentTypeId) " +
                "select @pModuleNameTI, @pModuleDescriptionTI, 'AssessmentBoard', 'Index', true, Id from t returning Id) " +
                "insert into NS_TblSOMSightOfferedModule (ReferedModuleId, AssessmentModeId, TraslatorAdministrator_NameTextIdent) " +
                "select Id, 0, @pModuleNameBasicTI from m union all select Id, 1, @pModuleNameAdvancedTI from m",
                new { pType.TranslatorAdministratorTI, pType.IsFree, pModuleNameTI, pModuleDescriptionTI, pModuleNameBasicTI, pModuleNameAdvancedTI });
        }

        public Task<int> UpdateAsync(NS_TblAssessmentType pType, string pImageExtension)
        {
            // A null extension updates only the name and IsFree.
            if (pImageExtension == null)
                return Connection.ExecuteAsync("update NS_TblAssessmentType set TranslatorAdministratorTI = @TranslatorAdministratorTI, IsFree = @IsFree where Id = @Id", pType);
            // The first non-null of BackgroudImage, IconLanding and IconName picks the single
            // column that is updated.
            var _column = pType.BackgroudImage != null ? "BackgroudImage" : pType.IconLanding != null ? "IconLanding" : "IconName";
            // For example, IconLanding "hero" with extension "png" stores "hero.png".
            var _name = (pType.BackgroudImage ?? pType.IconLanding ?? pType.IconName) + "." + pImageExtension;
            return Connection.ExecuteAsync("update NS_TblAssessmentType set " + _column + " = @_name where Id = @Id", new { pType.Id, _name });
        }

        public async Task<bool> DeleteAsync(int pId)
        {
            try
            {
                // Every delete is guarded by q, so if any question uses the type nothing is
                // removed and the result is false. Otherwise, true means the type row was deleted.
                return await Connection.ExecuteAsync(
                    "with q as (select 1 from NS_TblAssessmentQuestion where AssessmentTypeId = @pId limit 1), " +
                    "o as (delete from NS_TblSOMSightOfferedModule where not exists (select 1 from q) and ReferedModuleId in (select Id from NS_tblModule where AssessmentTypeId = @pId)), " +
                    "m as (delete from NS_tblModule where not exists (select 1 from q) and AssessmentTypeId = @pId), " +
                    "r as (delete from NS_TblRecommendation where not exists (select 1 from q) and AssessmentTypeId = @pId) " +
                    "delete from NS_TblAssessmentType where not exists (select 1 from q) and Id = @pId", new { pId }) > 0;
            }
            catch (Npgsql.PostgresException)
            {
                return false; // summaries use the type
            }
        }

        /// <summary>
        /// The type of this id, or of this name (its TranslatorAdministratorTI)
        /// </summary>
        public Task<NS_TblAssessmentTypeDTO> GetDTOAsync(int pId, string pName)
        {
            // There is no order, so if the id and the name match different rows either may come
            // back; the result is null when nothing matches.
            return Connection.QueryFirstOrDefaultAsync<NS_TblAssessmentTypeDTO>("select * from NS_TblAssessmentType where Id = @pId or TranslatorAdministratorTI = @pName", new { pId, pName });
        }

        public Task<bool> HasAdvancedQuestionsAsync(int pId)
        {
            // exists always returns a row, so the result is false, never null, when no question
            // matches.
            return Connection.ExecuteScalarAsync<bool>("select exists (select 1 from NS_TblAssessmentQuestion where AssessmentTypeId = @pId and AssessmentMode = 1)", new { pId });
        }
    }
}

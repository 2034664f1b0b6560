using System;
using System.Data.Entity;
using System.Threading.Tasks;
using SOMSightModels;
using Dapper;
using ISOMSightRepositories;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// AssessmentTypeRepository
    /// </summary>
    public class AssessmentTypeRepository : BaseRepository, IAssessmentTypeRepository
    {
        public AssessmentTypeRepository(DbContext pContext) : base(pContext)
        {
        }

        /// <summary>
        /// The type of this id, or of this name (its TranslatorAdministratorTI)
        /// </summary>
        public Task<NS_TblAssessmentTypeDTO> GetDTOAsync(int pId, string pName)
        {
            return Connection.QueryFirstOrDefaultAsync<NS_TblAssessmentTypeDTO>("select * from NS_TblAssessmentType where Id = @pId or TranslatorAdministratorTI = @pName", new { pId, pName });
        }

        public Task<bool> HasAdvancedQuestionsAsync(int pId)
        {
            return Connection.ExecuteScalarAsync<bool>("select exists (select 1 from NS_TblAssessmentQuestion where AssessmentTypeId = @pId and AssessmentMode = 1)", new { pId });
        }
    }
}

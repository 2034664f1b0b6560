using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.Assessments;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IAssessmentQuestionRepository: the questions of NS_TblAssessmentQuestion and their answer options
    /// </summary>
    public interface IAssessmentQuestionRepository
    {
        Task<IEnumerable<NS_TblAssessmentQuestion>> GetPageAsync(int pPage, int pPageSize, int pAssessmentTypeId, NS_TblAssessmentQuestion pFilter);

        Task<int> CountAsync(int pAssessmentTypeId, NS_TblAssessmentQuestion pFilter);

        /// <summary>
        /// The question with its options, or null
        /// </summary>
        Task<NS_TblAssessmentQuestion> GetByIdAsync(int pId);

        /// <summary>
        /// The advanced question that follows pQuestionId and offers an option of pMaturityLevelId, or null
        /// </summary>
        Task<NS_TblAssessmentQuestion> GetByRelatedQuestionIdAsync(int pQuestionId, int pMaturityLevelId);

        /// <summary>
        /// The advanced questions of the type whose text identifier contains pTextIdentifier
        /// </summary>
        Task<IEnumerable<NS_TblAssessmentQuestion>> SearchAdvancedAsync(string pTextIdentifier, int pAssessmentTypeId);

        Task<IEnumerable<NS_TblAssessmentQuestionOption>> GetOptionsAsync(int pQuestionId);

        /// <summary>
        /// The options of the question and of its advanced follow-up (IsAdvanced)
        /// </summary>
        IEnumerable<AssessmentOptionsVM> GetOptionsWithAdvanced(int pQuestionId);

        /// <summary>
        /// Inserts (Id 0) or updates the question, its options and its advanced follow-up with the advanced options
        /// </summary>
        Task SaveAsync(Guid pUserId, NS_TblAssessmentQuestion pQuestion, List<NS_TblAssessmentQuestionOption> pOptions, List<NS_TblAssessmentQuestionOption> pAdvancedOptions);

        /// <summary>
        /// Deletes the question, its follow-ups and their options; false when it cannot be deleted
        /// </summary>
        Task<bool> DeleteAsync(int pId);
    }
}

/*
 * Serves both assessment administration and user assessment flows. Administration covers
 * assessment types, questions with their regular and advanced options, maturity levels, and paged
 * searches with counts. The user flow reads summaries, unlocks assessments, confirms or unconfirms
 * recommendations and exports Word files. Most user-flow members share the key of user, type,
 * version and mode.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.Assessments;
using SOMSightModels.DTOs;

namespace ISOMSightServices
{
    public interface IAssessmentService
    {
        /// <summary>
        /// Synchronous read that takes no mode, unlike the async summary lookups.
        /// </summary>
        AssessmentSummaryDTO GetAssessmentsAdvanced(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion);

        /// <summary>
        /// Same keys as the advanced getter, for the basic assessment.
        /// </summary>
        AssessmentSummaryDTO GetAssessmentsBasic(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion);

        IEnumerable<NS_TblAssessmentTypeDTO> GetAssessmentType();

        IEnumerable<NS_TblMaturityLevel> GetAssessmentsMaturityLevels();

        /// <summary>
        /// Returns the options of one question as a mutable list of view models.
        /// </summary>
        List<AssessmentOptionsVM> GetOption(int pAssessmentQuestionId);

        Task ChangeRecommendationsRouteAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode);

        /// <summary>
        /// Confirm and unconfirm share the same key, so one reverses the other for the same
        /// summary.
        /// </summary>
        Task ConfirmAssessmentRecommendationsAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode);

        /// <summary>
        /// Regular and advanced options come as separate lists with the question.
        /// </summary>
        Task CreateAssessmentQuestion(Guid pUserId, NS_TblAssessmentQuestion pQuestion, List<NS_TblAssessmentQuestionOption> pOptions, List<NS_TblAssessmentQuestionOption> pAdvancedOptions);

        Task UnconfirmAssessmentRecommendationsAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode);

        /// <summary>
        /// Parameter order differs from the other keyed members: the user id comes last.
        /// </summary>
        Task UnlockAssessmentAsync(int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, Guid pUserId);

        /// <summary>
        /// Also takes an untyped pFifth argument along with the two option lists.
        /// </summary>
        Task UpdateAssessmentQuestion(Guid pUserId, NS_TblAssessmentQuestion pQuestion, List<NS_TblAssessmentQuestionOption> pOptions, List<NS_TblAssessmentQuestionOption> pAdvancedOptions, object pFifth);

        /// <summary>
        /// The pIsTemp flag picks which store the id refers to.
        /// </summary>
        Task<AssessmentSummaryDTO> GetAssessmentsSummaryByIdAsync(int pAssessmentSummaryId, bool pIsTemp);

        Task<AssessmentSummaryDTO> GetAssessmentsSummaryByTypeIdAndVersionAndModeAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode);

        /// <summary>
        /// Finds the temp summary by tenant, type and user, without version or mode.
        /// </summary>
        Task<AssessmentSummaryDTO> GetAssessmentsSummaryTempByUserAndAssessmentAsync(Guid pTenantId, int pAssessmentTypeId, Guid pUserId);

        /// <summary>
        /// Besides the type entity, it takes four TI strings for module name, description, basic
        /// name and advanced name, and returns a bool.
        /// </summary>
        Task<bool> AddAssessmentType(NS_TblAssessmentType pAssessmentType, Guid pUserId, string pModuleNameTI, string pModuleDescriptionTI, string pModuleNameBasicTI, string pModuleNameAdvancedTI);

        Task<bool> DeleteAssementTQuestion(int pId);

        Task<bool> DeleteAssementType(int pId);

        Task<bool> HasAssessmentAvancedAsync(int pAssessmentTypeId);

        /// <summary>
        /// Takes an image extension along with the entity to update.
        /// </summary>
        Task<bool> UpdateAssesstmenType(Guid pUserId, NS_TblAssessmentType pAssessmentType, string pImageExtension);

        /// <summary>
        /// Same signature as IAssessmentAdvancedService.DownloadAssessmentsWordAsync.
        /// </summary>
        Task<DownloadAssessmentWordDTO> DownloadAssessmentsWordAsync(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, string pServerPath, string pLanguageId);

        /// <summary>
        /// The flag is named pIsFree here, while the repository calls it pIsTemp.
        /// </summary>
        Task<IEnumerable<AssessmentSummaryDTO>> GetAssessmentsSummaryAsync(Guid pTenantId, Guid pUserId, bool pIsFree);

        Task<IEnumerable<NS_TblAssessmentQuestion>> GetAssessmentsQuestions(int pPage, int pPageSize, int pAssessmentTypeId, NS_TblAssessmentQuestion pFilter);

        Task<IEnumerable<NS_TblAssessmentType>> GetAssessmentTypeAsync(int pPage, int pPageSize, NS_TblAssessmentType pFilter);

        /// <summary>
        /// Counts questions within one assessment type; the overload below counts types.
        /// </summary>
        Task<int> GetAllNumberOfItemsAsync(int pAssessmentTypeId, NS_TblAssessmentQuestion pFilter);

        Task<int> GetAllNumberOfItemsAsync(NS_TblAssessmentType pFilter);

        /// <summary>
        /// Searches by text identifier within one assessment type.
        /// </summary>
        Task<List<NS_TblAssessmentQuestion>> SearchAdvanceQUestion(string pTextIdentifier, int pAssessmentTypeId);

        Task<List<NS_TblAssessmentQuestionOption>> SearchAdvanceQUestionOptions(int pQuestionId);

        Task<NS_TblAssessmentQuestion> GetAssessmentsQuestionsById(int pAssessmentQuestionId);

        /// <summary>
        /// Finds a question linked to another question at a given maturity level.
        /// </summary>
        Task<NS_TblAssessmentQuestion> GetAssessmentsQuestionsByRelatedQuestionId(int pQuestionId, int pMaturityLevelId);

        /// <summary>
        /// Returns the entity; the next member returns a DTO for the same id.
        /// </summary>
        Task<NS_TblAssessmentType> GetAssessmentTypeById(int pAssessmentTypeId);

        Task<NS_TblAssessmentTypeDTO> GetAssessmentTypeByIdAsync(int pAssessmentTypeId);

        /// <summary>
        /// Looks a type up by its name string.
        /// </summary>
        Task<NS_TblAssessmentTypeDTO> GetAssessmentTypeByNameAsync(string pAssessmentName);
    }
}

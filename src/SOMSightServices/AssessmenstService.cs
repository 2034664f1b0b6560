using System;
using ISOMSightRepositories;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;
using SOMSightModels.Assessments;
using SOMSightModels.DTOs;

namespace SOMSightServices
{
    /// <summary>
    /// AssessmenstService
    /// </summary>
    public class AssessmenstService : IAssessmentService
    {
        private readonly IAssessmentSummaryRepository assessmentSummaryRepository;

        public AssessmenstService(IAssessmentSummaryRepository pAssessmentSummaryRepository)
        {
            assessmentSummaryRepository = pAssessmentSummaryRepository;
        }

        public AssessmentSummaryDTO GetAssessmentsAdvanced(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion)
        {
            throw new NotImplementedException();
        }

        public AssessmentSummaryDTO GetAssessmentsBasic(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<NS_TblAssessmentTypeDTO> GetAssessmentType()
        {
            throw new NotImplementedException();
        }

        public IEnumerable<NS_TblMaturityLevel> GetAssessmentsMaturityLevels()
        {
            throw new NotImplementedException();
        }

        public List<AssessmentOptionsVM> GetOption(int pAssessmentQuestionId)
        {
            throw new NotImplementedException();
        }

        public Task ChangeRecommendationsRouteAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode)
        {
            throw new NotImplementedException();
        }

        public Task ConfirmAssessmentRecommendationsAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode)
        {
            throw new NotImplementedException();
        }

        public Task CreateAssessmentQuestion(Guid pUserId, NS_TblAssessmentQuestion pQuestion, List<NS_TblAssessmentQuestionOption> pOptions, List<NS_TblAssessmentQuestionOption> pAdvancedOptions)
        {
            throw new NotImplementedException();
        }

        public Task UnconfirmAssessmentRecommendationsAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode)
        {
            throw new NotImplementedException();
        }

        public Task UnlockAssessmentAsync(int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public Task UpdateAssessmentQuestion(Guid pUserId, NS_TblAssessmentQuestion pQuestion, List<NS_TblAssessmentQuestionOption> pOptions, List<NS_TblAssessmentQuestionOption> pAdvancedOptions, object pFifth)
        {
            throw new NotImplementedException();
        }

        public Task<AssessmentSummaryDTO> GetAssessmentsSummaryByIdAsync(int pAssessmentSummaryId, bool pIsTemp)
        {
            throw new NotImplementedException();
        }

        public Task<AssessmentSummaryDTO> GetAssessmentsSummaryByTypeIdAndVersionAndModeAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode)
        {
            throw new NotImplementedException();
        }

        public Task<AssessmentSummaryDTO> GetAssessmentsSummaryTempByUserAndAssessmentAsync(Guid pTenantId, int pAssessmentTypeId, Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public Task<bool> AddAssessmentType(NS_TblAssessmentType pAssessmentType, Guid pUserId, string pModuleNameTI, string pModuleDescriptionTI, string pModuleNameBasicTI, string pModuleNameAdvancedTI)
        {
            throw new NotImplementedException();
        }

        public Task<bool> DeleteAssementTQuestion(int pId)
        {
            throw new NotImplementedException();
        }

        public Task<bool> DeleteAssementType(int pId)
        {
            throw new NotImplementedException();
        }

        public Task<bool> HasAssessmentAvancedAsync(int pAssessmentTypeId)
        {
            throw new NotImplementedException();
        }

        public Task<bool> UpdateAssesstmenType(Guid pUserId, NS_TblAssessmentType pAssessmentType, string pImageExtension)
        {
            throw new NotImplementedException();
        }

        public Task<DownloadAssessmentWordDTO> DownloadAssessmentsWordAsync(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, string pServerPath, string pLanguageId)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<AssessmentSummaryDTO>> GetAssessmentsSummaryAsync(Guid pTenantId, Guid pUserId, bool pIsFree)
        {
            return assessmentSummaryRepository.GetByUserAsync(pTenantId, pUserId);
        }

        public Task<IEnumerable<NS_TblAssessmentQuestion>> GetAssessmentsQuestions(int pPage, int pPageSize, int pAssessmentTypeId, NS_TblAssessmentQuestion pFilter)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<NS_TblAssessmentType>> GetAssessmentTypeAsync(int pPage, int pPageSize, NS_TblAssessmentType pFilter)
        {
            throw new NotImplementedException();
        }

        public Task<int> GetAllNumberOfItemsAsync(int pAssessmentTypeId, NS_TblAssessmentQuestion pFilter)
        {
            throw new NotImplementedException();
        }

        public Task<int> GetAllNumberOfItemsAsync(NS_TblAssessmentType pFilter)
        {
            throw new NotImplementedException();
        }

        public Task<List<NS_TblAssessmentQuestion>> SearchAdvanceQUestion(string pTextIdentifier, int pAssessmentTypeId)
        {
            throw new NotImplementedException();
        }

        public Task<List<NS_TblAssessmentQuestionOption>> SearchAdvanceQUestionOptions(int pQuestionId)
        {
            throw new NotImplementedException();
        }

        public Task<NS_TblAssessmentQuestion> GetAssessmentsQuestionsById(int pAssessmentQuestionId)
        {
            throw new NotImplementedException();
        }

        public Task<NS_TblAssessmentQuestion> GetAssessmentsQuestionsByRelatedQuestionId(int pQuestionId, int pMaturityLevelId)
        {
            throw new NotImplementedException();
        }

        public Task<NS_TblAssessmentType> GetAssessmentTypeById(int pAssessmentTypeId)
        {
            throw new NotImplementedException();
        }

        public Task<NS_TblAssessmentTypeDTO> GetAssessmentTypeByIdAsync(int pAssessmentTypeId)
        {
            throw new NotImplementedException();
        }

        public Task<NS_TblAssessmentTypeDTO> GetAssessmentTypeByNameAsync(string pAssessmentName)
        {
            throw new NotImplementedException();
        }
    }
}

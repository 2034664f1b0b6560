using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using ISOMSightRepositories;
using ISOMSightServices;
using SOMSightModels;
using SOMSightModels.Assessments;
using SOMSightModels.DTOs;
using SOMSightModels.Utils;

namespace SOMSightServices
{
    /// <summary>
    /// AssessmenstService
    /// </summary>
    public class AssessmenstService : IAssessmentService
    {
        private readonly IAssessmentSummaryRepository assessmentSummaryRepository;
        private readonly IAssessmentQuestionService assessmentQuestionService;
        private readonly ITranslatorUtility translatorUtility;

        public AssessmenstService(IAssessmentSummaryRepository pAssessmentSummaryRepository, IAssessmentQuestionService pAssessmentQuestionService, ITranslatorUtility pTranslatorUtility)
        {
            assessmentSummaryRepository = pAssessmentSummaryRepository;
            assessmentQuestionService = pAssessmentQuestionService;
            translatorUtility = pTranslatorUtility;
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
            return assessmentSummaryRepository.UpdateAsync(pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, "RecommendationsRoute = @pValue",
                "Recommendations/" + pUserId + "/" + pAssessmentTypeId + "_" + pAssessmentVersion + ".pdf");
        }

        public Task ConfirmAssessmentRecommendationsAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode)
        {
            return assessmentSummaryRepository.UpdateAsync(pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, "HasAdvancedRecommendations = true");
        }

        public Task CreateAssessmentQuestion(Guid pUserId, NS_TblAssessmentQuestion pQuestion, List<NS_TblAssessmentQuestionOption> pOptions, List<NS_TblAssessmentQuestionOption> pAdvancedOptions)
        {
            throw new NotImplementedException();
        }

        public Task UnconfirmAssessmentRecommendationsAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode)
        {
            return assessmentSummaryRepository.UpdateAsync(pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, "HasAdvancedRecommendations = false");
        }

        public Task UnlockAssessmentAsync(int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, Guid pUserId)
        {
            return assessmentSummaryRepository.UpdateAsync(pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, "ResponseEndDate = null");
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
            return Task.FromResult(assessmentSummaryRepository.Get(pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, false));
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

        public async Task<DownloadAssessmentWordDTO> DownloadAssessmentsWordAsync(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, string pServerPath, string pLanguageId)
        {
            var _recommendations = await assessmentQuestionService.AssessmentScoringModelAsync(pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, pUserId, false);
            var _summary = assessmentSummaryRepository.Get(pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, false);
            Func<string, string> _translate = x => translatorUtility.TranslateTextByIdentifier(x, pLanguageId);
            var _body = new Body();
            Action<string, int> _add = (pText, pSize) => _body.AppendChild(new Paragraph(new Run(
                new RunProperties(new Bold { Val = pSize > 24 }, new FontSize { Val = pSize.ToString() }), new Text(pText ?? string.Empty))));

            _add(_translate(_summary.AssessmentTypeTraslatorTI), 36);
            _add(_translate("global_maturity_level_text") + ": " + _translate(_summary.GlobalMaturityLevelTranslatorTI), 28);
            _add(_translate(_recommendations.TitleTranslationTI), 28);
            _recommendations.TextTranslationsIds.ForEach(x => _add(_translate(x.TextTranslationsTI), 22));

            using (var _stream = new MemoryStream())
            {
                using (var _document = WordprocessingDocument.Create(_stream, WordprocessingDocumentType.Document))
                {
                    _document.AddMainDocumentPart().Document = new Document(_body);
                }
                return new DownloadAssessmentWordDTO
                {
                    FileName = _translate(_summary.AssessmentTypeTraslatorTI) + (AssessmentModes)pAssessmentMode + "V" + pAssessmentVersion + ".0.docx",
                    FileByteAray = _stream.ToArray()
                };
            }
        }

        public Task<IEnumerable<AssessmentSummaryDTO>> GetAssessmentsSummaryAsync(Guid pTenantId, Guid pUserId, bool pIsFree)
        {
            return assessmentSummaryRepository.GetAllAsync(pTenantId, pUserId, pIsFree);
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

/*
 * Serves assessment data, mostly by forwarding to the repositories: summaries per user, type,
 * version and mode, plus assessment types, questions, options and maturity levels. The summary
 * flags (recommendations route, advanced-recommendation confirmation, response end date) all
 * change through one repository update. That update takes the summary's keys and a column
 * assignment. The Word report combines the question service's scoring model with the stored
 * summary, translates each text identifier into the requested language and builds the .docx in
 * memory.
 */
using System;
using ISOMSightRepositories;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Linq;
using AutoMapper;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using ISOMSightServices;
using SOMSightModels;
using SOMSightModels.Assessments;
using SOMSightModels.DTOs;
using SOMSightModels.Utils;

namespace SOMSightServices
{
    public class AssessmenstService : IAssessmentService
    {
        private readonly IAssessmentSummaryRepository assessmentSummaryRepository;
        private readonly IAssessmentTypeRepository assessmentTypeRepository;
        private readonly IAssessmentQuestionRepository assessmentQuestionRepository;
        private readonly IMaturityLevelRepository maturityLevelRepository;
        private readonly IAssessmentQuestionService assessmentQuestionService;
        private readonly ITranslatorUtility translatorUtility;

        public AssessmenstService(IAssessmentSummaryRepository pAssessmentSummaryRepository, IAssessmentTypeRepository pAssessmentTypeRepository, IAssessmentQuestionRepository pAssessmentQuestionRepository,
            IMaturityLevelRepository pMaturityLevelRepository, IAssessmentQuestionService pAssessmentQuestionService, ITranslatorUtility pTranslatorUtility)
        {
            assessmentSummaryRepository = pAssessmentSummaryRepository;
            assessmentTypeRepository = pAssessmentTypeRepository;
            assessmentQuestionRepository = pAssessmentQuestionRepository;
            maturityLevelRepository = pMaturityLevelRepository;
            assessmentQuestionService = pAssessmentQuestionService;
            translatorUtility = pTranslatorUtility;
        }

        /// <summary>
        /// The user's advanced summary of this version, started when it is the next one; null otherwise
        /// </summary>
        public AssessmentSummaryDTO GetAssessmentsAdvanced(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion)
        {
            // The mode is passed as its integer value; the advanced and basic getters differ only
            // in this value.
            return assessmentSummaryRepository.GetOrAddNextVersion(pUserId, pTenantId, pAssessmentTypeId, pAssessmentVersion, (int)AssessmentModes.Advanced);
        }

        /// <summary>
        /// The user's basic summary of this version, started when it is the next one; null otherwise
        /// </summary>
        public AssessmentSummaryDTO GetAssessmentsBasic(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion)
        {
            return assessmentSummaryRepository.GetOrAddNextVersion(pUserId, pTenantId, pAssessmentTypeId, pAssessmentVersion, (int)AssessmentModes.Basic);
        }

        public IEnumerable<NS_TblAssessmentTypeDTO> GetAssessmentType()
        {
            // Uses the static AutoMapper Mapper, so a map from NS_TblAssessmentType to
            // NS_TblAssessmentTypeDTO must be configured before this runs. The result is a
            // materialized List.
            return Mapper.Map<IEnumerable<NS_TblAssessmentType>, List<NS_TblAssessmentTypeDTO>>(assessmentTypeRepository.GetAll());
        }

        public IEnumerable<NS_TblMaturityLevel> GetAssessmentsMaturityLevels()
        {
            // Returns the entities themselves, unlike GetAssessmentType, which maps them to DTOs.
            return maturityLevelRepository.GetAll();
        }

        public List<AssessmentOptionsVM> GetOption(int pAssessmentQuestionId)
        {
            // ToList runs the repository's sequence once here, so callers get a fixed list.
            return assessmentQuestionRepository.GetOptionsWithAdvanced(pAssessmentQuestionId).ToList();
        }

        public Task ChangeRecommendationsRouteAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode)
        {
            // The route is built from the keys alone. Example: user U, type 4 and version 2 give
            // Recommendations/U/4_2.pdf. This string is passed as the value alongside the fragment
            // that refers to @pValue.
            return assessmentSummaryRepository.UpdateAsync(pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, "RecommendationsRoute = @pValue",
                "Recommendations/" + pUserId + "/" + pAssessmentTypeId + "_" + pAssessmentVersion + ".pdf");
        }

        public Task ConfirmAssessmentRecommendationsAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode)
        {
            // Sets the flag for one user, type, version and mode.
            // UnconfirmAssessmentRecommendationsAsync sends the same keys with false.
            return assessmentSummaryRepository.UpdateAsync(pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, "HasAdvancedRecommendations = true");
        }

        public Task CreateAssessmentQuestion(Guid pUserId, NS_TblAssessmentQuestion pQuestion, List<NS_TblAssessmentQuestionOption> pOptions, List<NS_TblAssessmentQuestionOption> pAdvancedOptions)
        {
            // Create and update both go through SaveAsync with the user, the question and both
            // option lists.
            return assessmentQuestionRepository.SaveAsync(pUserId, pQuestion, pOptions, pAdvancedOptions);
        }

        public Task UnconfirmAssessmentRecommendationsAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode)
        {
            return assessmentSummaryRepository.UpdateAsync(pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, "HasAdvancedRecommendations = false");
        }

        public Task UnlockAssessmentAsync(int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, Guid pUserId)
        {
            // Only ResponseEndDate is cleared; the other summary columns keep their values.
            return assessmentSummaryRepository.UpdateAsync(pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, "ResponseEndDate = null");
        }

        public Task UpdateAssessmentQuestion(Guid pUserId, NS_TblAssessmentQuestion pQuestion, List<NS_TblAssessmentQuestionOption> pOptions, List<NS_TblAssessmentQuestionOption> pAdvancedOptions, object pFifth)
        {
            return assessmentQuestionRepository.SaveAsync(pUserId, pQuestion, pOptions, pAdvancedOptions);
        }

        public Task<AssessmentSummaryDTO> GetAssessmentsSummaryByIdAsync(int pAssessmentSummaryId, bool pIsTemp)
        {
            return assessmentSummaryRepository.GetByIdAsync(pAssessmentSummaryId, pIsTemp);
        }

        public Task<AssessmentSummaryDTO> GetAssessmentsSummaryByTypeIdAndVersionAndModeAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode)
        {
            // The repository call is synchronous and Task.FromResult wraps its result, so the
            // lookup runs on the caller's thread and the task is already complete.
            return Task.FromResult(assessmentSummaryRepository.Get(pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, false));
        }

        /// <summary>
        /// The temp user's free assessment of this type (version 1, basic), created on first use
        /// </summary>
        public Task<AssessmentSummaryDTO> GetAssessmentsSummaryTempByUserAndAssessmentAsync(Guid pTenantId, int pAssessmentTypeId, Guid pUserId)
        {
            // Only the tenant, type and user go to the repository; no mode or version is passed
            // here.
            return assessmentSummaryRepository.GetOrAddTempAsync(pTenantId, pAssessmentTypeId, pUserId);
        }

        public async Task<bool> AddAssessmentType(NS_TblAssessmentType pAssessmentType, Guid pUserId, string pModuleNameTI, string pModuleDescriptionTI, string pModuleNameBasicTI, string pModuleNameAdvancedTI)
        {
            await assessmentTypeRepository.InsertAsync(pAssessmentType, pModuleNameTI, pModuleDescriptionTI, pModuleNameBasicTI, pModuleNameAdvancedTI);
            // Returns true whenever the insert completes; a failure surfaces as the task's
            // exception, never as false.
            return true;
        }

        public Task<bool> DeleteAssementTQuestion(int pId)
        {
            return assessmentQuestionRepository.DeleteAsync(pId);
        }

        public Task<bool> DeleteAssementType(int pId)
        {
            return assessmentTypeRepository.DeleteAsync(pId);
        }

        public Task<bool> HasAssessmentAvancedAsync(int pAssessmentTypeId)
        {
            return assessmentTypeRepository.HasAdvancedQuestionsAsync(pAssessmentTypeId);
        }

        public async Task<bool> UpdateAssesstmenType(Guid pUserId, NS_TblAssessmentType pAssessmentType, string pImageExtension)
        {
            // True when the count the repository returns is above zero. Example: 0 gives false and
            // 1 gives true.
            return await assessmentTypeRepository.UpdateAsync(pAssessmentType, pImageExtension) > 0;
        }

        public async Task<DownloadAssessmentWordDTO> DownloadAssessmentsWordAsync(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, string pServerPath, string pLanguageId)
        {
            // The scoring model provides the report's title and body identifiers, and the summary
            // provides the type name and global maturity level. Both are expected to exist,
            // because their members are read directly below.
            var _recommendations = await assessmentQuestionService.AssessmentScoringModelAsync(pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, pUserId, false);
            var _summary = assessmentSummaryRepository.Get(pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, false);
            // Every text in the report is an identifier that this delegate turns into
            // pLanguageId's text.
            Func<string, string> _translate = x => translatorUtility.TranslateTextByIdentifier(x, pLanguageId);
            var _body = new Body();
            // OpenXML font sizes are in half-points, so 36 is 18 pt, 28 is 14 pt and 22 is 11 pt.
            // Sizes above 24 are bold, so the title and the two 28 lines are bold and the body
            // texts are not. A null text becomes an empty Text element.
            Action<string, int> _add = (pText, pSize) => _body.AppendChild(new Paragraph(new Run(
                new RunProperties(new Bold { Val = pSize > 24 }, new FontSize { Val = pSize.ToString() }), new Text(pText ?? string.Empty))));

            // The paragraph order is fixed: type name, global maturity level, recommendation
            // title, then one paragraph per text identifier in list order.
            _add(_translate(_summary.AssessmentTypeTraslatorTI), 36);
            _add(_translate("global_maturity_level_text") + ": " + _translate(_summary.GlobalMaturityLevelTranslatorTI), 28);
            _add(_translate(_recommendations.TitleTranslationTI), 28);
            _recommendations.TextTranslationsIds.ForEach(x => _add(_translate(x.TextTranslationsTI), 22));

            using (var _stream = new MemoryStream())
            {
                // The document must be disposed before ToArray, because disposing the package
                // writes its parts into the stream; reading the stream inside this block would
                // give an incomplete file.
                using (var _document = WordprocessingDocument.Create(_stream, WordprocessingDocumentType.Document))
                {
                    _document.AddMainDocumentPart().Document = new Document(_body);
                }
                // FileName joins the translated type name, the mode's enum name and the version.
                // Example: mode Basic and version 3 give <name>BasicV3.0.docx.
                return new DownloadAssessmentWordDTO
                {
                    FileName = _translate(_summary.AssessmentTypeTraslatorTI) + (AssessmentModes)pAssessmentMode + "V" + pAssessmentVersion + ".0.docx",
                    FileByteAray = _stream.ToArray()
                };
            }
        }

        /// <summary>
        /// Every summary of the user (pIsFree: of the free assessment's temp user) by type, mode and version; a user gets version 1
        /// of the basic mode of each assessment type first
        /// </summary>
        public async Task<IEnumerable<AssessmentSummaryDTO>> GetAssessmentsSummaryAsync(Guid pTenantId, Guid pUserId, bool pIsFree)
        {
            // Free, temp-user reads skip this step. For everyone else, the missing first versions
            // are added before the read so that they appear in the same result.
            if (!pIsFree)
                await assessmentSummaryRepository.AddFirstBasicVersionsAsync(pUserId);
            return await assessmentSummaryRepository.GetAllAsync(pTenantId, pUserId, pIsFree);
        }

        public Task<IEnumerable<NS_TblAssessmentQuestion>> GetAssessmentsQuestions(int pPage, int pPageSize, int pAssessmentTypeId, NS_TblAssessmentQuestion pFilter)
        {
            return assessmentQuestionRepository.GetPageAsync(pPage, pPageSize, pAssessmentTypeId, pFilter);
        }

        public Task<IEnumerable<NS_TblAssessmentType>> GetAssessmentTypeAsync(int pPage, int pPageSize, NS_TblAssessmentType pFilter)
        {
            return assessmentTypeRepository.GetPageAsync(pPage, pPageSize, pFilter);
        }

        public Task<int> GetAllNumberOfItemsAsync(int pAssessmentTypeId, NS_TblAssessmentQuestion pFilter)
        {
            return assessmentQuestionRepository.CountAsync(pAssessmentTypeId, pFilter);
        }

        public Task<int> GetAllNumberOfItemsAsync(NS_TblAssessmentType pFilter)
        {
            return assessmentTypeRepository.CountAsync(pFilter);
        }

        public async Task<List<NS_TblAssessmentQuestion>> SearchAdvanceQUestion(string pTextIdentifier, int pAssessmentTypeId)
        {
            // ToList materializes the search once, when this method awaits it.
            return (await assessmentQuestionRepository.SearchAdvancedAsync(pTextIdentifier, pAssessmentTypeId)).ToList();
        }

        public async Task<List<NS_TblAssessmentQuestionOption>> SearchAdvanceQUestionOptions(int pQuestionId)
        {
            return (await assessmentQuestionRepository.GetOptionsAsync(pQuestionId)).ToList();
        }

        public Task<NS_TblAssessmentQuestion> GetAssessmentsQuestionsById(int pAssessmentQuestionId)
        {
            return assessmentQuestionRepository.GetByIdAsync(pAssessmentQuestionId);
        }

        public Task<NS_TblAssessmentQuestion> GetAssessmentsQuestionsByRelatedQuestionId(int pQuestionId, int pMaturityLevelId)
        {
            return assessmentQuestionRepository.GetByRelatedQuestionIdAsync(pQuestionId, pMaturityLevelId);
        }

        public Task<NS_TblAssessmentType> GetAssessmentTypeById(int pAssessmentTypeId)
        {
            return assessmentTypeRepository.GetByIdAsync(pAssessmentTypeId);
        }

        public Task<NS_TblAssessmentTypeDTO> GetAssessmentTypeByIdAsync(int pAssessmentTypeId)
        {
            return assessmentTypeRepository.GetDTOAsync(pAssessmentTypeId, null);
        }

        public Task<NS_TblAssessmentTypeDTO> GetAssessmentTypeByNameAsync(string pAssessmentName)
        {
            // The same repository lookup serves both methods: the id form passes a null name, and
            // the name form passes id 0.
            return assessmentTypeRepository.GetDTOAsync(0, pAssessmentName);
        }
    }
}

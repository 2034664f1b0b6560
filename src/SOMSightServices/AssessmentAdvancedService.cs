/*
 * Returns the advanced report of an assessment as a downloadable file. The stored summary decides
 * whether a report exists. The file's bytes come from the SharePoint file service, keyed by user,
 * tenant, type and version.
 */
using System;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using ISOMSightServices.Files;
using SOMSightModels;
using SOMSightModels.Utils;

namespace SOMSightServices
{
    public class AssessmentAdvancedService : IAssessmentAdvancedService
    {
        private readonly IAssessmentSummaryRepository assessmentSummaryRepository;
        private readonly IFileManagerSharePointService fileManagerSharePointService;
        private readonly ITranslatorUtility translatorUtility;

        public AssessmentAdvancedService(IAssessmentSummaryRepository pAssessmentSummaryRepository, IFileManagerSharePointService pFileManagerSharePointService, ITranslatorUtility pTranslatorUtility)
        {
            assessmentSummaryRepository = pAssessmentSummaryRepository;
            fileManagerSharePointService = pFileManagerSharePointService;
            translatorUtility = pTranslatorUtility;
        }

        /// <summary>
        /// The advanced report a consultant stored for the user's assessment version
        /// </summary>
        public async Task<DownloadAssessmentWordDTO> DownloadAssessmentsWordAsync(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, string pServerPath, string pLanguageId)
        {
            var _summary = assessmentSummaryRepository.Get(pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, false);
            // A missing summary and a summary with no route both end here with
            // InvalidOperationException. The route's text itself is not used to fetch the file.
            if (_summary?.RecommendationsRoute == null)
                throw new InvalidOperationException("No advanced report was stored for this assessment.");

            return new DownloadAssessmentWordDTO
            {
                FileName = translatorUtility.TranslateTextByIdentifier(_summary.AssessmentTypeTraslatorTI, pLanguageId) + (AssessmentModes)pAssessmentMode + "V" + pAssessmentVersion + ".0.pdf",
                FileByteAray = await fileManagerSharePointService.DownloadFileByTenantAsync(pUserId, pTenantId, pAssessmentTypeId, pAssessmentVersion)
            };
        }
    }
}

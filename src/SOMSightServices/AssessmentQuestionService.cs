using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using SOMSightModels.DTOs;

namespace SOMSightServices
{
    /// <summary>
    /// AssessmentQuestionService
    /// </summary>
    public class AssessmentQuestionService : IAssessmentQuestionService
    {
        private readonly IAssessmentSummaryRepository assessmentSummaryRepository;
        private readonly IRecommendationRepository recommendationRepository;

        public AssessmentQuestionService(IAssessmentSummaryRepository pAssessmentSummaryRepository, IRecommendationRepository pRecommendationRepository)
        {
            assessmentSummaryRepository = pAssessmentSummaryRepository;
            recommendationRepository = pRecommendationRepository;
        }

        public Task SaveAssessmentQuestionsDraftAsync(IEnumerable<AssessmentQuestionAnswerDetailsDTO> pAnswers, Guid pUserId, int pAssessmentSummaryId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode)
        {
            throw new NotImplementedException();
        }

        public Task SaveAssessmentQuestionsDraftAsync(IEnumerable<AssessmentQuestionAnswerDetailsDTO> pAnswers, Guid pUserId, int pAssessmentSummaryId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, bool pIsTemp)
        {
            throw new NotImplementedException();
        }

        public Task SaveAssessmentQuestionsFinalAsync(IEnumerable<AssessmentQuestionAnswerDetailsDTO> pAnswers, Guid pUserId, int pAssessmentSummaryId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, int pRelatedBasicAssessmentVersion, bool pIsTemp)
        {
            throw new NotImplementedException();
        }

        public async Task<AssessmentRecommendationsDTO> AssessmentScoringModelAsync(int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, Guid pUserId, bool pIsTemp)
        {
            var _summary = assessmentSummaryRepository.Get(pUserId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, pIsTemp);
            if (_summary?.ResponseEndDate == null)
                throw new InvalidOperationException("The assessment is not finished.");

            return new AssessmentRecommendationsDTO
            {
                TitleTranslationTI = _summary.GlobalMaturityLevelTranslatorTI,
                TextTranslationsIds = (await recommendationRepository.GetByMaturityLevelAsync(pAssessmentTypeId, pAssessmentMode, _summary.GlobalMaturityLevelId)).ToList()
            };
        }

        public Task<IEnumerable<AssessmentQuestionDTO>> GetAssessmentQuestionsAsync(AssessmentSummaryDTO pSummary)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<AssessmentQuestionDTO>> GetAssessmentQuestionsAsync(AssessmentSummaryDTO pSummary, bool pIsTemp)
        {
            throw new NotImplementedException();
        }

        public Task<string> SaveAssessmentQuestionsFinalAsync(IEnumerable<AssessmentQuestionAnswerDetailsDTO> pAnswers, Guid pUserId, int pAssessmentSummaryId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, int pRelatedBasicAssessmentVersion)
        {
            throw new NotImplementedException();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using SOMSightModels.DTOs;

namespace SOMSightServices
{
    public class AssessmentQuestionService : IAssessmentQuestionService
    {
        private readonly IAssessmentSummaryRepository assessmentSummaryRepository;
        private readonly IRecommendationRepository recommendationRepository;

        public AssessmentQuestionService(IAssessmentSummaryRepository pAssessmentSummaryRepository, IRecommendationRepository pRecommendationRepository)
        {
            assessmentSummaryRepository = pAssessmentSummaryRepository;
            recommendationRepository = pRecommendationRepository;
        }

        /// <summary>
        /// The global maturity level of the questions' levels: the level chosen most often, a tie going to the lowest level id;
        /// null when no question is answered
        /// </summary>
        public static int? GetGlobalMaturityLevel(IEnumerable<int> pLevels)
        {
            return pLevels.GroupBy(x => x).OrderByDescending(x => x.Count()).ThenBy(x => x.Key).Select(x => (int?)x.Key).FirstOrDefault();
        }

        public Task SaveAssessmentQuestionsDraftAsync(IEnumerable<AssessmentQuestionAnswerDetailsDTO> pAnswers, Guid pUserId, int pAssessmentSummaryId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode)
        {
            return SaveAssessmentQuestionsDraftAsync(pAnswers, pUserId, pAssessmentSummaryId, pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, false);
        }

        /// <summary>
        /// Saves the chosen options (SelectedOption holds the option id, none when the question is left unanswered) on the summary
        /// </summary>
        public Task SaveAssessmentQuestionsDraftAsync(IEnumerable<AssessmentQuestionAnswerDetailsDTO> pAnswers, Guid pUserId, int pAssessmentSummaryId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, bool pIsTemp)
        {
            var _optionIds = (pAnswers ?? Enumerable.Empty<AssessmentQuestionAnswerDetailsDTO>()).Select(x => { int _id; return int.TryParse(x.SelectedOption, out _id) ? _id : 0; }).Where(x => x > 0).ToArray();
            return assessmentSummaryRepository.SaveAnswersAsync(pAssessmentSummaryId, pUserId, _optionIds, pIsTemp);
        }

        public Task SaveAssessmentQuestionsFinalAsync(IEnumerable<AssessmentQuestionAnswerDetailsDTO> pAnswers, Guid pUserId, int pAssessmentSummaryId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, int pRelatedBasicAssessmentVersion, bool pIsTemp)
        {
            return FinishAsync(pUserId, pAssessmentSummaryId, pIsTemp);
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
            return GetAssessmentQuestionsAsync(pSummary, false);
        }

        /// <summary>
        /// The questions of the summary's type and mode, each with its options and the saved answer (option and its maturity level)
        /// </summary>
        public Task<IEnumerable<AssessmentQuestionDTO>> GetAssessmentQuestionsAsync(AssessmentSummaryDTO pSummary, bool pIsTemp)
        {
            return assessmentSummaryRepository.GetQuestionsAsync(pSummary, pIsTemp);
        }

        /// <summary>
        /// Finishes the summary with the answers saved as draft: empty when done, else why not
        /// </summary>
        public Task<string> SaveAssessmentQuestionsFinalAsync(IEnumerable<AssessmentQuestionAnswerDetailsDTO> pAnswers, Guid pUserId, int pAssessmentSummaryId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, int pRelatedBasicAssessmentVersion)
        {
            return FinishAsync(pUserId, pAssessmentSummaryId, false);
        }

        /// <summary>
        /// Every question must be answered; the summary then gets its end date and its global maturity level
        /// </summary>
        private async Task<string> FinishAsync(Guid pUserId, int pAssessmentSummaryId, bool pIsTemp)
        {
            var _summary = await assessmentSummaryRepository.GetByIdAsync(pAssessmentSummaryId, pIsTemp);
            if (_summary == null || _summary.UserId != pUserId || _summary.ResponseEndDate != null)
                return "Assessment_Not_Found";

            var _questions = await GetAssessmentQuestionsAsync(_summary, pIsTemp);
            if (_questions.Any(x => x.SelectedMaturityLevelId == null))
                return "Assessment_Unanswered_Questions";

            await assessmentSummaryRepository.FinishAsync(pAssessmentSummaryId, pUserId, GetGlobalMaturityLevel(_questions.Select(x => x.SelectedMaturityLevelId.Value)), pIsTemp);
            return string.Empty;
        }
    }
}

/*
 * Defines how assessment answers are saved and scored. Answers are saved as a draft or final,
 * keyed by user, summary id, type, version and mode. Scoring then yields recommendations.
 * Overloads with pIsTemp serve temp users, and the overloads without it serve the regular flow.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.DTOs;

namespace ISOMSightServices
{
    public interface IAssessmentQuestionService
    {
        /// <summary>
        /// The overload without pIsTemp is for the regular flow only.
        /// </summary>
        Task SaveAssessmentQuestionsDraftAsync(IEnumerable<AssessmentQuestionAnswerDetailsDTO> pAnswers, Guid pUserId, int pAssessmentSummaryId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode);

        Task SaveAssessmentQuestionsDraftAsync(IEnumerable<AssessmentQuestionAnswerDetailsDTO> pAnswers, Guid pUserId, int pAssessmentSummaryId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, bool pIsTemp);

        /// <summary>
        /// Final save also takes the related basic assessment version, which ties an advanced
        /// result to a basic one.
        /// </summary>
        Task SaveAssessmentQuestionsFinalAsync(IEnumerable<AssessmentQuestionAnswerDetailsDTO> pAnswers, Guid pUserId, int pAssessmentSummaryId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, int pRelatedBasicAssessmentVersion, bool pIsTemp);

        /// <summary>
        /// Scoring is keyed by type, version, mode and user rather than by summary id.
        /// </summary>
        Task<AssessmentRecommendationsDTO> AssessmentScoringModelAsync(int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, Guid pUserId, bool pIsTemp);

        /// <summary>
        /// Reads questions from the summary DTO, like the repository's GetQuestionsAsync.
        /// </summary>
        Task<IEnumerable<AssessmentQuestionDTO>> GetAssessmentQuestionsAsync(AssessmentSummaryDTO pSummary);

        Task<IEnumerable<AssessmentQuestionDTO>> GetAssessmentQuestionsAsync(AssessmentSummaryDTO pSummary, bool pIsTemp);

        /// <summary>
        /// Unlike the pIsTemp overload, this one returns a string result.
        /// </summary>
        Task<string> SaveAssessmentQuestionsFinalAsync(IEnumerable<AssessmentQuestionAnswerDetailsDTO> pAnswers, Guid pUserId, int pAssessmentSummaryId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, int pRelatedBasicAssessmentVersion);
    }
}

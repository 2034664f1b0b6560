using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels.DTOs;

namespace SOMSightServices
{
    /// <summary>
    /// AssessmentQuestionService
    /// </summary>
    public class AssessmentQuestionService : IAssessmentQuestionService
    {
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

        public Task<AssessmentRecommendationsDTO> AssessmentScoringModelAsync(int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, Guid pUserId, bool pIsTemp)
        {
            throw new NotImplementedException();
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

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels.DTOs;

namespace SOMSightServices
{
    public class AssessmentQuestionAdvancedService : IAssessmentQuestionAdvancedService
    {
        private readonly IAssessmentQuestionService assessmentQuestionService;

        public AssessmentQuestionAdvancedService(IAssessmentQuestionService pAssessmentQuestionService)
        {
            assessmentQuestionService = pAssessmentQuestionService;
        }

        /// <summary>
        /// The advanced questions (mode 1) of the summary's type with the answers saved on the summary
        /// </summary>
        public Task<IEnumerable<AssessmentQuestionDTO>> GetAssessmentQuestionsAdvancedAsync(AssessmentSummaryDTO pSummary)
        {
            return assessmentQuestionService.GetAssessmentQuestionsAsync(pSummary);
        }
    }
}

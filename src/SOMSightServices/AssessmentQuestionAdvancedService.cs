using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels.DTOs;

namespace SOMSightServices
{
    /// <summary>
    /// AssessmentQuestionAdvancedService
    /// </summary>
    public class AssessmentQuestionAdvancedService : IAssessmentQuestionAdvancedService
    {
        public Task<IEnumerable<AssessmentQuestionDTO>> GetAssessmentQuestionsAdvancedAsync(AssessmentSummaryDTO pSummary)
        {
            throw new NotImplementedException();
        }
    }
}

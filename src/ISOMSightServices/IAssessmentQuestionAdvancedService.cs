/*
 * Loads the advanced questions for a given assessment summary.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.DTOs;

namespace ISOMSightServices
{
    public interface IAssessmentQuestionAdvancedService
    {
        Task<IEnumerable<AssessmentQuestionDTO>> GetAssessmentQuestionsAdvancedAsync(AssessmentSummaryDTO pSummary);
    }
}

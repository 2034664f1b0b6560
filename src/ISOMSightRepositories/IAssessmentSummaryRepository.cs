/*
 * Defines storage for assessment summaries keyed by user, assessment type, version and mode. On
 * most members a pIsTemp flag picks the temp-user store over the regular one. A summary is first
 * read or created through the Get and GetOrAdd members. Its questions are then read from the DTO.
 * Answers and completion are recorded against the summary's integer id rather than the DTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.DTOs;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IAssessmentSummaryRepository: the summaries of the users (pIsTemp: of the free assessment's temp users) and their answers
    /// </summary>
    public interface IAssessmentSummaryRepository
    {
        Task<IEnumerable<AssessmentSummaryDTO>> GetAllAsync(Guid pTenantId, Guid pUserId, bool pIsTemp);

        Task<AssessmentSummaryDTO> GetByIdAsync(int pId, bool pIsTemp);

        /// <summary>
        /// Synchronous lookup that needs the full key of user, type, version and mode, plus the
        /// store flag.
        /// </summary>
        AssessmentSummaryDTO Get(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, bool pIsTemp);

        /// <summary>
        /// Takes only a user id, so everything it creates is chosen by the implementation, not by
        /// the caller.
        /// </summary>
        Task AddFirstBasicVersionsAsync(Guid pUserId);

        /// <summary>
        /// Synchronous and without pIsTemp, so it serves only the regular store.
        /// </summary>
        AssessmentSummaryDTO GetOrAddNextVersion(Guid pUserId, Guid pTenantId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode);

        /// <summary>
        /// Takes no pIsTemp because the temp user id is passed in directly.
        /// </summary>
        Task<AssessmentSummaryDTO> GetOrAddTempAsync(Guid pTenantId, int pAssessmentTypeId, Guid pTempUserId);

        Task<IEnumerable<AssessmentQuestionDTO>> GetQuestionsAsync(AssessmentSummaryDTO pSummary, bool pIsTemp);

        /// <summary>
        /// Options are passed as plain ids, so the caller must already know which options were
        /// chosen.
        /// </summary>
        Task SaveAnswersAsync(int pSummaryId, Guid pUserId, int[] pOptionIds, bool pIsTemp);

        /// <summary>
        /// The maturity level is nullable, so a summary can be finished without recording a level.
        /// </summary>
        Task FinishAsync(int pSummaryId, Guid pUserId, int? pMaturityLevelId, bool pIsTemp);

        /// <summary>
        /// pSet names what to change, and pValue defaults to null when it is left out.
        /// </summary>
        Task UpdateAsync(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode, string pSet, object pValue = null);
    }
}

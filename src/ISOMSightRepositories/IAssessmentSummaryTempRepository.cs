/*
 * Declares a repository interface with no members, so implementing it requires nothing.
 */
using System;

namespace ISOMSightRepositories
{
    public interface IAssessmentSummaryTempRepository
    {

    }
}

/*
 * Declares a contract for temp assessment questions that has no members.
 */
using System;

namespace ISOMSightRepositories
{
    public interface IAssessmentQuestionTempRepository
    {

    }
}

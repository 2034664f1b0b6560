/*
 * A repository class implementing IAssessmentQuestionTempRepository with no members declared.
 */
using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class AssessmentQuestionTempRepository : IAssessmentQuestionTempRepository
    {

    }
}

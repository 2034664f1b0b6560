/*
 * Gives IAssessmentFileService an implementing class that declares no members of its own.
 */
using System;
using ISOMSightServices.Assessments;

namespace SOMSightServices.Assessmets
{
    public class AssessmentFileService : IAssessmentFileService
    {

    }
}

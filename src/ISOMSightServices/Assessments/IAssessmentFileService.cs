/*
 * Declares an assessment file service contract that has no members.
 */
using System;

namespace ISOMSightServices.Assessments
{
    public interface IAssessmentFileService
    {

    }
}

using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblAssessmentSummary
    /// </summary>
    public class NS_TblAssessmentSummary
    {

    }
}

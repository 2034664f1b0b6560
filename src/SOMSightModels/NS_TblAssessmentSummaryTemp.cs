using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblAssessmentSummaryTemp
    /// </summary>
    public class NS_TblAssessmentSummaryTemp
    {

    }
}

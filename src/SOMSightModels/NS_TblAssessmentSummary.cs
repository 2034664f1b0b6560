/*
 * Class with no members; instances hold no data.
 */
using System;

namespace SOMSightModels
{
    public class NS_TblAssessmentSummary
    {

    }
}

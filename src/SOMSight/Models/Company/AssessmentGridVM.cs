using System;
using SOMSight.Models.Assessments;

namespace SOMSight.Models.Company
{
    /// <summary>
    /// AssessmentGridVM
    /// </summary>
    public class AssessmentGridVM
    {
        public int Total { get; set; }
    }
}

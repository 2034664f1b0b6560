using System;
using SOMSight.Models.Assessments;

namespace SOMSight.Models.Company
{
    public class AssessmentGridVM
    {
        public int Total { get; set; }
    }
}

/*
 * Groups one user's assessment rows into basic and advanced lists, with the language id for
 * showing them.
 */
using System;
using System.Collections.Generic;
using SOMSight.Models;

namespace SOMSight.Models.Company
{
    public class AssessmentResultVM
    {
        public Guid UserId { get; set; }

        public IEnumerable<AssessmentGridViewModel> AdvancedAssessments { get; set; }

        public IEnumerable<AssessmentGridViewModel> BasicAssessments { get; set; }

        public string LanguageId { get; set; }
    }
}

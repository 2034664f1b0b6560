/*
 * One page of the company admin grid: rows of the non-generic Company AssessmentGridVM, not the
 * generic Assessments one, plus paging settings.
 */
using System;
using System.Collections.Generic;
using SOMSight.Models.Assessments;
using SOMSight.Utils.Helpers;

namespace SOMSight.Models.Company
{
    public class AdminCompanyGridVM
    {
        public IEnumerable<AssessmentGridVM> Details { get; set; }

        public NSPageSettings PageSettings { get; set; }
    }
}

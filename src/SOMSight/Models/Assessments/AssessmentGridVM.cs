/*
 * Generic page of grid rows: the rows of type T together with the paging settings that apply to
 * them.
 */
using System;
using System.Collections.Generic;
using SOMSight.Models.Company;
using SOMSight.Utils.Helpers;

namespace SOMSight.Models.Assessments
{
    public class AssessmentGridVM<T>
    {
        public IEnumerable<T> Details { get; set; }

        public NSPageSettings PageSettings { get; set; }
    }
}

/*
 * One page of the languages grid: language rows and the paging settings for them.
 */
using System;
using System.Collections.Generic;
using SOMSight.Utils.Helpers;

namespace SOMSight.Models.Languages
{
    public class LanguagesGridVM
    {
        public List<LanguagesGridVMDetail> Details { get; set; }

        public NSPageSettings PageSettings { get; set; }
    }
}

using System;
using System.Collections.Generic;
using SOMSight.Utils.Helpers;

namespace SOMSight.Models.Languages
{
    /// <summary>
    /// LanguagesGridVM
    /// </summary>
    public class LanguagesGridVM
    {
        public List<LanguagesGridVMDetail> Details { get; set; }

        public NSPageSettings PageSettings { get; set; }
    }
}

using System;
using System.Collections.Generic;
using SOMSight.Utils.Helpers;

namespace SOMSight.Models.Countries
{
    /// <summary>
    /// CountriesGridVM
    /// </summary>
    public class CountriesGridVM
    {
        public List<CountryVM> Details { get; set; }

        public NSPageSettings PageSettings { get; set; }
    }
}

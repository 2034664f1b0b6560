/*
 * One page of the countries grid: country rows and their paging settings.
 */
using System;
using System.Collections.Generic;
using SOMSight.Utils.Helpers;

namespace SOMSight.Models.Countries
{
    public class CountriesGridVM
    {
        public List<CountryVM> Details { get; set; }

        public NSPageSettings PageSettings { get; set; }
    }
}

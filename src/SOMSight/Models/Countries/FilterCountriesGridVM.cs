using System;

namespace SOMSight.Models.Countries
{
    /// <summary>
    /// FilterCountriesGridVM
    /// </summary>
    public class FilterCountriesGridVM
    {
        public string CountryName { get; set; }
    }
}

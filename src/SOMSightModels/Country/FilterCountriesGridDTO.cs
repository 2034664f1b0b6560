/*
 * Filter criteria for the countries grid: a country name.
 */
using System;

namespace SOMSightModels.Country
{
    public class FilterCountriesGridDTO
    {
        public string CountryName { get; set; }

    }
}

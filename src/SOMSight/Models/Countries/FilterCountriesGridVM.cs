/*
 * Filter input for the countries grid: a country name.
 */
using System;

namespace SOMSight.Models.Countries
{
    public class FilterCountriesGridVM
    {
        public string CountryName { get; set; }
    }
}

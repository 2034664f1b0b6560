using System;

namespace SOMSightModels.Country
{
    /// <summary>
    /// FilterCountriesGridDTO
    /// </summary>
    public class FilterCountriesGridDTO
    {
        public string CountryName { get; set; }

    }
}

/*
 * A country row for display, together with its region's name.
 */
using System;

namespace SOMSight.Models.Countries
{
    public class CountryVM
    {
        public int Id { get; set; }

        public string CountryName { get; set; }

        public string RegionName { get; set; }
    }
}

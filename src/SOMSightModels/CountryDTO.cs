/*
 * Country data with an optional region id and the region's name.
 */
using System;

namespace SOMSightModels
{
    public class CountryDTO
    {
        public int Id { get; set; }

        public int? RegionId { get; set; }

        public string CountryName { get; set; }

        public string RegionName { get; set; }
    }
}

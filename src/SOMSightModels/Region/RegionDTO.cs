/*
 * A region name with a nullable Id that may stay null.
 */
using System;

namespace SOMSightModels.Region
{
    public class RegionDTO
    {
        public int? Id { get; set; }

        public string RegionName { get; set; }
    }
}

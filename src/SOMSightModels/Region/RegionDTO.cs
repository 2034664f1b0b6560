using System;

namespace SOMSightModels.Region
{
    /// <summary>
    /// RegionDTO
    /// </summary>
    public class RegionDTO
    {
        public int? Id { get; set; }

        public string RegionName { get; set; }
    }
}

using System;

namespace SOMSightModels.PowerBIEmbedded
{
    /// <summary>
    /// PowerBIResultDTO
    /// </summary>
    public class PowerBIResultDTO
    {
        public bool HasReport { get; set; }

        public EmbedConfig Configuration { get; set; }
    }
}

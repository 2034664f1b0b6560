/*
 * Pairs a HasReport flag with an EmbedConfig Configuration object.
 */
using System;

namespace SOMSightModels.PowerBIEmbedded
{
    public class PowerBIResultDTO
    {
        public bool HasReport { get; set; }

        public EmbedConfig Configuration { get; set; }
    }
}

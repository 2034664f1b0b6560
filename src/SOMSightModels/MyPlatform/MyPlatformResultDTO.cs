using System;

namespace SOMSightModels.MyPlatform
{
    /// <summary>
    /// MyPlatformResultDTO: a company's SAM360 accounts and the agents it downloaded
    /// </summary>
    public class MyPlatformResultDTO
    {
        public int? SAM360OrganisationId { get; set; }
        public int? SAM360UserId { get; set; }
        public bool HasDownloadedSAMLiveAgent { get; set; }
        public bool HasDownloadedSAM360Agent { get; set; }
        public int NroDevices { get; set; }
    }
}

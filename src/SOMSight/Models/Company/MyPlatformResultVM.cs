/*
 * Reports a user's platform status: optional SAM360 organisation and user ids, which agents were
 * downloaded, and the number of devices.
 */
using System;

namespace SOMSight.Models.Company
{
    public class MyPlatformResultVM
    {
        public int? SAM360OrganisationId { get; set; }
        public int? SAM360UserId { get; set; }
        public bool HasDownloadedSAMLiveAgent { get; set; }
        public bool HasDownloadedSAM360Agent { get; set; }
        public int NroDevices { get; set; }
    }
}

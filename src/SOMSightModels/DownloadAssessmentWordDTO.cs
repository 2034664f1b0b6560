using System;

namespace SOMSightModels
{
    /// <summary>
    /// DownloadAssessmentWordDTO
    /// </summary>
    public class DownloadAssessmentWordDTO
    {
        public byte[] FileByteAray { get; set; }

        public string FileName { get; set; }
    }
}

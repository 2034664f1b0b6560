/*
 * A downloadable file as raw bytes together with its file name.
 */
using System;

namespace SOMSightModels
{
    public class DownloadAssessmentWordDTO
    {
        public byte[] FileByteAray { get; set; }

        public string FileName { get; set; }
    }
}

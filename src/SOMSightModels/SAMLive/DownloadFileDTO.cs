/*
 * A file to download: raw bytes with content type, file name and file path.
 */
using System;

namespace SOMSightModels.SAMLive
{
    public class DownloadFileDTO
    {
        public byte[] ByteArray { get; set; }

        public string ContentType { get; set; }

        public string FileName { get; set; }

        public string FilePath { get; set; }
    }
}

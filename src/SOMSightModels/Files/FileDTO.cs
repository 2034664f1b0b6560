/*
 * A file passed as a stream, with its name, extension and MIME type.
 */
using System;
using System.IO;

namespace SOMSightModels.Files
{
    public class FileDTO
    {
        public Stream InputStream { get; set; }

        public string Ext { get; set; }

        public string FileName { get; set; }

        public string MimeType { get; set; }
    }
}

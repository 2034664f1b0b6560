using System;

namespace SOMSightModels.Translator
{
    /// <summary>
    /// One exported row; the properties keep the column order ImportFile reads
    /// </summary>
    public class TranslatorExcelDownloadDTO
    {
        public string TextIdentifier { get; set; }

        public string DefaultText { get; set; }

        public string Description { get; set; }

        public string Classification { get; set; }

        public string Translation { get; set; }
    }
}

using System;

namespace SOMSightModels.Translator
{
    /// <summary>
    /// TranslatorExcelDownloadDTO
    /// </summary>
    public class TranslatorExcelDownloadDTO
    {
        public string Classification { get; set; }

        public string DefaultText { get; set; }

        public string Description { get; set; }

        public string TextIdentifier { get; set; }

        public string Translation { get; set; }
    }
}

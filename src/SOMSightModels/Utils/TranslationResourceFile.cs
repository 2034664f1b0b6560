using System;
using System.IO;

namespace SOMSightModels.Utils
{
    /// <summary>
    /// Where the translations of one language are kept as a resource file (written by
    /// ITranslatorService.SaveTranslationFileObject, read by ITranslatorUtility)
    /// </summary>
    public static class TranslationResourceFile
    {
        public static string GetPath(string pLanguageId)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "Translations", pLanguageId + ".json");
        }
    }
}

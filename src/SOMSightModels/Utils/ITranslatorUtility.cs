using System;

namespace SOMSightModels.Utils
{
    /// <summary>
    /// ITranslatorUtility
    /// </summary>
    public interface ITranslatorUtility
    {
        string TranslateTextByIdentifier(string pTextIdentifier, string pLanguageId);
    }
}

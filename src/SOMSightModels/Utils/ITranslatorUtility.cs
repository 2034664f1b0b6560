/*
 * Translates a text identifier into the language given by id.
 */
using System;

namespace SOMSightModels.Utils
{
    public interface ITranslatorUtility
    {
        string TranslateTextByIdentifier(string pTextIdentifier, string pLanguageId);
    }
}

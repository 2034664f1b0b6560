/*
 * Declares one synchronous operation that takes a language id string and returns nothing.
 */
using System;

namespace ISOMSightServices
{
    public interface ITranslatorService
    {
        void SaveTranslationFileObject(string pLanguageId);
    }
}

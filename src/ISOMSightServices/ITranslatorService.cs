using System;

namespace ISOMSightServices
{
    /// <summary>
    /// ITranslatorService
    /// </summary>
    public interface ITranslatorService
    {
        void SaveTranslationFileObject(string pLanguageId);
    }
}

using System;
using ISOMSightServices;

namespace SOMSightServices
{
    /// <summary>
    /// TranslatorService
    /// </summary>
    public class TranslatorService : ITranslatorService
    {
        public void SaveTranslationFileObject(string pLanguageId)
        {
            throw new NotImplementedException();
        }
    }
}

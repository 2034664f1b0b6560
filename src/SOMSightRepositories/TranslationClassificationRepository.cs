using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// TranslationClassificationRepository
    /// </summary>
    public class TranslationClassificationRepository : ITranslationClassificationRepository
    {

    }
}

using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ITranslationClassificationRepository
    /// </summary>
    public interface ITranslationClassificationRepository
    {

    }
}

using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ITranslatorRepository
    /// </summary>
    public interface ITranslatorRepository
    {

    }
}

using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ITranslatorMongoRepository
    /// </summary>
    public interface ITranslatorMongoRepository
    {

    }
}

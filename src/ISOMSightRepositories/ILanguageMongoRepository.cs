using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ILanguageMongoRepository
    /// </summary>
    public interface ILanguageMongoRepository
    {

    }
}

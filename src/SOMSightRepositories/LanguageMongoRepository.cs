using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// LanguageMongoRepository
    /// </summary>
    public class LanguageMongoRepository : ILanguageMongoRepository
    {

    }
}

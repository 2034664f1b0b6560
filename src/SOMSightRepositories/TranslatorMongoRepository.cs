using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// TranslatorMongoRepository
    /// </summary>
    public class TranslatorMongoRepository : ITranslatorMongoRepository
    {

    }
}

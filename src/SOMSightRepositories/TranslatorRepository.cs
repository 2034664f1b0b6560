using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// TranslatorRepository
    /// </summary>
    public class TranslatorRepository : ITranslatorRepository
    {

    }
}

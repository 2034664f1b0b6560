using System;
using System.Collections.Generic;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// Translations kept in the Mongo "Translations" collection
    /// </summary>
    public interface ITranslatorMongoRepository
    {
        /// <summary>
        /// The translation whose TextIdentifier is pTextIdentifier, or null
        /// </summary>
        TranslatorLanguageDTO GetByTextIdentifier(string pTextIdentifier);

        List<TranslatorLanguageDTO> GetAll();
    }
}

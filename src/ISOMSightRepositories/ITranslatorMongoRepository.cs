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

        /// <summary>
        /// The first translations whose text identifier, default text and description contain the given texts (empty ones match all)
        /// </summary>
        List<TranslatorLanguageDTO> GetLike(string pTextIdentifier, string pDefaultText, string pDescription);
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.Translator;

namespace ISOMSightRepositories
{
    /// <summary>
    /// Languages kept in the Mongo "Languages" collection
    /// </summary>
    public interface ILanguageMongoRepository
    {
        /// <summary>
        /// The active languages (Status true), ordered by CodeLanguage
        /// </summary>
        Task<IEnumerable<NS_tblTranslatorLanguageMongoDTO>> GetActiveLanguagesAsync();
    }
}

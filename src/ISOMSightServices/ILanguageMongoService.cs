/*
 * Manages translator languages stored in MongoDB: insert, update and delete by Guid with bool
 * results, listing, a count and a read by id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.Translator;

namespace ISOMSightServices
{
    public interface ILanguageMongoService
    {
        Task<bool> DeleteLanguage(Guid pId);

        Task<bool> InsertLanguage(NS_tblTranslatorLanguageMongoDTO pLanguage);

        /// <summary>
        /// The id is passed apart from a DTO type that carries no id.
        /// </summary>
        Task<bool> UpdateLanguageAdmin(Guid pId, NS_tblTranslatorLanguageMongoNotIdDTO pLanguage);

        Task<IEnumerable<NS_tblTranslatorLanguageMongoDTO>> GetLanguagesAsync();

        /// <summary>
        /// Takes no arguments, like GetLanguagesAsync, so which languages each returns depends on
        /// the implementation.
        /// </summary>
        Task<IEnumerable<NS_tblTranslatorLanguageMongoDTO>> GetAllLanguagesAsync();

        /// <summary>
        /// Takes no filter, so it counts the entire collection.
        /// </summary>
        Task<int> GetAllNumberOfItemsAsync();

        Task<NS_tblTranslatorLanguageMongoDTO> GetLanguagebyIdAsync(Guid pId);
    }
}

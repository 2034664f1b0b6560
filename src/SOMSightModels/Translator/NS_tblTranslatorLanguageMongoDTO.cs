using System;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace SOMSightModels.Translator
{
    /// <summary>
    /// A language, kept as a document of the Mongo "Languages" collection; CodeLanguage is the
    /// language id kept in the session ("1" English, "2" Español)
    /// </summary>
    [BsonIgnoreExtraElements]
    public class NS_tblTranslatorLanguageMongoDTO
    {
        [BsonId, BsonGuidRepresentation(GuidRepresentation.CSharpLegacy)]
        public Guid Id { get; set; }

        public bool Status { get; set; }

        public string CodeLanguage { get; set; }

        public string Language { get; set; }
    }
}

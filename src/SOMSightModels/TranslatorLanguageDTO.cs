using System;
using System.Collections.Generic;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace SOMSightModels
{
    /// <summary>
    /// A translation record, kept as a document of the Mongo "Translations" collection: the text
    /// identifier, its default (English) text and its text in each language (Traduccions)
    /// </summary>
    [BsonIgnoreExtraElements]
    public class TranslatorLanguageDTO
    {
        [BsonId, BsonGuidRepresentation(GuidRepresentation.CSharpLegacy)]
        public Guid Id { get; set; }

        public int IdSql { get; set; }

        public List<TraduccionsDTO> Traduccions { get; set; }

        public string Classification { get; set; }

        public string DefaultText { get; set; }

        public string Description { get; set; }

        public string TextIdentifier { get; set; }
    }
}

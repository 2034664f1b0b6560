using System;
using MongoDB.Bson.Serialization.Attributes;

namespace SOMSightModels
{
    /// <summary>
    /// A classification of translations, kept as a document of the Mongo "TranslationClassifications" collection
    /// </summary>
    [BsonIgnoreExtraElements]
    public class TranslationClassificationDTO
    {
        [BsonId]
        public int Id { get; set; }

        public string Classification { get; set; }

        public bool Status { get; set; }
    }
}

/*
 * Compare validator whose error text is built from translations at validation time. A format text
 * looked up by a fixed identifier is filled with the translated names of the two fields given as
 * identifiers. The comparison itself is left to CompareAttribute.
 */
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Utils.Extensions {
  public class TranslationCompareAttribute : CompareAttribute {
    private string _translatedCompareText;
    private readonly string _field1NameTextIdentifier;
    private readonly string _field2NameTextIdentifier;

    public TranslationCompareAttribute(string otherProperty, string field1NameTextIdentifier, string field2NameTextIdentifier) : base(otherProperty) {
      _field1NameTextIdentifier = field1NameTextIdentifier;
      _field2NameTextIdentifier = field2NameTextIdentifier;
    }

    /// <summary>
    /// ErrorMessage is rewritten on every call, so the message reflects whatever the translator
    /// returns at that moment.
    /// </summary>
    protected override ValidationResult IsValid(object value, ValidationContext validationContext) {
      _translatedCompareText = TranslatorHelper.TranslateTextByIdentifier("compare_text_error_text");
      string field1Name = TranslatorHelper.TranslateTextByIdentifier(_field1NameTextIdentifier);
      string field2Name = TranslatorHelper.TranslateTextByIdentifier(_field2NameTextIdentifier);

      // The format receives the first field's name as {0} and the second as {1}. A placeholder
      // beyond {1} makes string.Format throw.
      ErrorMessage = string.Format(_translatedCompareText, field1Name, field2Name);

      return base.IsValid(value, validationContext);
    }
  }
}

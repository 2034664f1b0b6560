/*
 * Maximum-length validator that rebuilds its error message from a translated format and field name
 * each time it validates, then leaves the length check to StringLengthAttribute.
 */
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Utils.Extensions {
  public class TranslatorStringLengthAttribute : StringLengthAttribute {
    private readonly string _fieldNameTextIdentifier;
    private string _translatedMaximunLengthText;

    public TranslatorStringLengthAttribute(int maximumLength, string fieldNameTextIdentifier) : base(maximumLength) {
      _fieldNameTextIdentifier = fieldNameTextIdentifier;
    }

    public override bool IsValid(object value) {
      _translatedMaximunLengthText = TranslatorHelper.TranslateTextByIdentifier("maximum_length_field_format_text");
      string fieldName = TranslatorHelper.TranslateTextByIdentifier(_fieldNameTextIdentifier);
      // MinimumLength stays 0 unless set through its property, so a format using {1} shows 0. {2}
      // gets the maximum passed to the constructor.
      ErrorMessage = string.Format(_translatedMaximunLengthText, fieldName, MinimumLength, MaximumLength);

      return base.IsValid(value);
    }
  }
}

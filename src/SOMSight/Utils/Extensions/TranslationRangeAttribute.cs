/*
 * Range validator for int or double bounds. On each check it assembles its error message from a
 * translated format text and the translated field name, with the bounds as further arguments, and
 * then lets RangeAttribute do the test.
 */
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Utils.Extensions {
  public class TranslationRangeAttribute : RangeAttribute {
    private readonly string _fieldNameTextIdentifier;
    private string _translatedRangeText;

    public TranslationRangeAttribute(int minimum, int maximum, string fieldNameTextIdentifier) : base(minimum, maximum) {
      _fieldNameTextIdentifier = fieldNameTextIdentifier;
    }

    public TranslationRangeAttribute(double minimum, double maximum, string fieldNameTextIdentifier) : base(minimum, maximum) {
      _fieldNameTextIdentifier = fieldNameTextIdentifier;
    }

    public override bool IsValid(object value) {
      _translatedRangeText = TranslatorHelper.TranslateTextByIdentifier("valid_number_range_text");
      string fieldName = TranslatorHelper.TranslateTextByIdentifier(_fieldNameTextIdentifier);
      // The arguments are the field name, Minimum and Maximum as {0}, {1} and {2}. For bounds 1
      // and 10, the format shows 1 and 10.
      ErrorMessage = string.Format(_translatedRangeText, fieldName, Minimum, Maximum);

      return base.IsValid(value);
    }
  }
}

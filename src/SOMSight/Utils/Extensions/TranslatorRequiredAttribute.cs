/*
 * Required validator whose message is the translated required-field format filled with the
 * translated field name. It is rebuilt on every IsValid call, before the base check runs.
 */
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Utils.Extensions {
  public class TranslatorRequiredAttribute : RequiredAttribute {
    private readonly string _fieldNameTextIdentifier;
    private string _translatedRequeriredText;

    public TranslatorRequiredAttribute(string fieldNameTextIdentifier) {
      _fieldNameTextIdentifier = fieldNameTextIdentifier;
    }

    public override bool IsValid(object value) {
      _translatedRequeriredText = TranslatorHelper.TranslateTextByIdentifier("required_field_format_text");
      string fieldName = TranslatorHelper.TranslateTextByIdentifier(_fieldNameTextIdentifier);
      // Only one argument is passed, so only {0} is usable in the translated format.
      ErrorMessage = string.Format(_translatedRequeriredText, fieldName);

      return base.IsValid(value);
    }
  }
}

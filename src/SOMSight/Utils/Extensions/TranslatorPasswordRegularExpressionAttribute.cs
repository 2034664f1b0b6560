/*
 * Regular expression validator whose error text is a translated password format text with the
 * translated field name as its only argument. Matching the pattern is left to the base attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Utils.Extensions {
  public class TranslatorPasswordRegularExpressionAttribute : RegularExpressionAttribute {
    private string _fieldNameTextIdentifier;

    public TranslatorPasswordRegularExpressionAttribute(string pattern, string fieldNameTextIdentifier) : base(pattern) {
      _fieldNameTextIdentifier = fieldNameTextIdentifier;
    }

    protected override ValidationResult IsValid(object value, ValidationContext validationContext) {
      // Setting this to NULL allows us to supply our own ErrorMessage  
      ErrorMessageResourceName = null;

      string translatedPasswordRegexText = TranslatorHelper.TranslateTextByIdentifier("password_regex_text");
      string fieldName = TranslatorHelper.TranslateTextByIdentifier(_fieldNameTextIdentifier);
      // Rebuilt on each validation. Only one argument is passed, so the translated format may use
      // only {0}.
      ErrorMessage = string.Format(translatedPasswordRegexText, fieldName);

      return base.IsValid(value, validationContext);
    }
  }
}

/*
 * Display name resolved through the translator each time it is read, so labels come from
 * translated text rather than a fixed string.
 */
using System.ComponentModel;

namespace SOMSight.Utils.Extensions {
  public class TranslatorDisplayAttribute : DisplayNameAttribute {
    private readonly string _textIdentifier;
    private readonly bool _isRequired;

    public TranslatorDisplayAttribute(string textIdentifier, bool isRequired = false) {
      _textIdentifier = textIdentifier;
      _isRequired = isRequired;
    }

    public override string DisplayName {
      get {
        // Required fields get an asterisk appended, so a translated "Email" becomes "Email*".
        if (_isRequired)
          return $"{TranslatorHelper.TranslateTextByIdentifier(_textIdentifier)}*";

        return TranslatorHelper.TranslateTextByIdentifier(_textIdentifier);
      }
    }
  }
}

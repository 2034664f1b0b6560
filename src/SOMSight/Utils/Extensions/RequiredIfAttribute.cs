/*
 * Checks a value only while a sibling property, found by name through reflection, equals the
 * target; blank text then fails with a message built from two translated texts.
 */
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Utils.Extensions {
  /// <summary>
  /// Required check that applies only while another property holds the target value, with the
  /// translated "required_field_format_text" message.
  /// </summary>
  public class RequiredIfAttribute : ValidationAttribute {
    private readonly string _dependentProperty;
    private readonly object _targetValue;
    private readonly string _fieldNameTextIdentifier;

    public RequiredIfAttribute(string pDependentProperty, object pTargetValue, string pFieldNameTextIdentifier) {
      _dependentProperty = pDependentProperty;
      _targetValue = pTargetValue;
      _fieldNameTextIdentifier = pFieldNameTextIdentifier;
    }

    protected override ValidationResult IsValid(object value, ValidationContext validationContext) {
      var property = validationContext.ObjectType.GetProperty(_dependentProperty);
      // An unknown property name yields null, so the check then applies only when the target is
      // null.
      object dependentValue = property == null ? null : property.GetValue(validationContext.ObjectInstance);

      // Equals compares boxed values, so an int target never matches a long property;
      // whitespace-only text counts as empty.
      if (!Equals(dependentValue, _targetValue) || !string.IsNullOrWhiteSpace(value?.ToString()))
        return ValidationResult.Success;

      string format = TranslatorHelper.TranslateTextByIdentifier("required_field_format_text");
      return new ValidationResult(string.Format(format, TranslatorHelper.TranslateTextByIdentifier(_fieldNameTextIdentifier)));
    }
  }
}

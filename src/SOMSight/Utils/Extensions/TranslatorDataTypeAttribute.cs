using System.ComponentModel.DataAnnotations;

namespace SOMSight.Utils.Extensions {
  /// <summary>
  /// Format check of a data type with a translated message: the "{pDataType}_field_format_text" text
  /// (e.g. "emailaddress_field_format_text") gets the field name as {0}. Empty values pass.
  /// </summary>
  public abstract class TranslatorDataTypeAttribute : DataTypeAttribute {
    private readonly string _fieldNameTextIdentifier;
    private readonly ValidationAttribute _check;

    protected TranslatorDataTypeAttribute(DataType pDataType, string pFieldNameTextIdentifier, ValidationAttribute pCheck) : base(pDataType) {
      _fieldNameTextIdentifier = pFieldNameTextIdentifier;
      _check = pCheck;
    }

    public override bool IsValid(object value) {
      string format = TranslatorHelper.TranslateTextByIdentifier(DataType.ToString().ToLower() + "_field_format_text");
      ErrorMessage = string.Format(format, TranslatorHelper.TranslateTextByIdentifier(_fieldNameTextIdentifier));

      return string.IsNullOrEmpty(value as string) || _check.IsValid(value);
    }
  }
}

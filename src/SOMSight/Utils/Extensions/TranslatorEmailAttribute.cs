using System.ComponentModel.DataAnnotations;

namespace SOMSight.Utils.Extensions {
  /// <summary>
  /// Email format check with a translated message.
  /// </summary>
  public class TranslatorEmailAttribute : TranslatorDataTypeAttribute {
    public TranslatorEmailAttribute(DataType pDataType, string pFieldNameTextIdentifier) : base(pDataType, pFieldNameTextIdentifier, new EmailAddressAttribute()) {
    }
  }
}

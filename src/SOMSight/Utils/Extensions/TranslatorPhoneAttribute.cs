using System.ComponentModel.DataAnnotations;

namespace SOMSight.Utils.Extensions {
  /// <summary>
  /// Phone format check with a translated message.
  /// </summary>
  public class TranslatorPhoneAttribute : TranslatorDataTypeAttribute {
    public TranslatorPhoneAttribute(DataType pDataType, string pFieldNameTextIdentifier) : base(pDataType, pFieldNameTextIdentifier, new PhoneAttribute()) {
    }
  }
}

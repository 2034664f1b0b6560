using System.ComponentModel.DataAnnotations;

namespace SOMSight.Utils.Extensions {
  /// <summary>
  /// Link format check with a translated message.
  /// </summary>
  public class TranslatorLinkAttribute : TranslatorDataTypeAttribute {
    public TranslatorLinkAttribute(DataType pDataType, string pFieldNameTextIdentifier) : base(pDataType, pFieldNameTextIdentifier, new UrlAttribute()) {
    }
  }
}

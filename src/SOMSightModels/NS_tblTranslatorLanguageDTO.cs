using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_tblTranslatorLanguageDTO
    /// </summary>
    public class NS_tblTranslatorLanguageDTO
    {

    }
}

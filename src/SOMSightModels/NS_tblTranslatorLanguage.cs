using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_tblTranslatorLanguage
    /// </summary>
    public class NS_tblTranslatorLanguage
    {

    }
}

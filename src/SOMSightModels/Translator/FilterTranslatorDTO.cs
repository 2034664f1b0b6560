using System;

namespace SOMSightModels.Translator
{
    /// <summary>
    /// FilterTranslatorDTO
    /// </summary>
    public class FilterTranslatorDTO
    {

    }
}

using System;

namespace SOMSightModels
{
    /// <summary>
    /// TranslationClassificationDTO
    /// </summary>
    public class TranslationClassificationDTO
    {

    }
}

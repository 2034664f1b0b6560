using System;

namespace SOMSightModels
{
    /// <summary>
    /// FilterTranslationClassificationDTO
    /// </summary>
    public class FilterTranslationClassificationDTO
    {

    }
}

using System;

namespace SOMSight.Models.Languages
{
    /// <summary>
    /// LanguagesGridVMDetail
    /// </summary>
    public class LanguagesGridVMDetail
    {

    }
}

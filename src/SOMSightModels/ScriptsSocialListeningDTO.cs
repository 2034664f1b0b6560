using System;

namespace SOMSightModels
{
    /// <summary>
    /// ScriptsSocialListeningDTO
    /// </summary>
    public class ScriptsSocialListeningDTO
    {

    }
}

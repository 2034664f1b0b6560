using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblScriptsSocialListening
    /// </summary>
    public class NS_TblScriptsSocialListening
    {

    }
}

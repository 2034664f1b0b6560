using System;

namespace SOMSightServices.Utils
{
    /// <summary>
    /// ICRMProvider
    /// </summary>
    public interface ICRMProvider
    {
        string GetCRMconnectionStrings();
    }
}

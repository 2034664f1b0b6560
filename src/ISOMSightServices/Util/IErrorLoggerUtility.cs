using System;

namespace ISOMSightServices.Util
{
    /// <summary>
    /// IErrorLoggerUtility
    /// </summary>
    public interface IErrorLoggerUtility
    {

    }
}

using System;
using ISOMSightServices.Util;

namespace SOMSightServices.Util
{
    /// <summary>
    /// ErrorLoggerUtility
    /// </summary>
    public class ErrorLoggerUtility : IErrorLoggerUtility
    {

    }
}

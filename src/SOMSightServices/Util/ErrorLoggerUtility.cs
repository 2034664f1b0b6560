/*
 * Declares ErrorLoggerUtility, implementing IErrorLoggerUtility, with no members of its own.
 */
using System;
using ISOMSightServices.Util;

namespace SOMSightServices.Util
{
    public class ErrorLoggerUtility : IErrorLoggerUtility
    {

    }
}

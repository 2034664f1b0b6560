/*
 * Declares no members at all; implementing it requires nothing.
 */
using System;

namespace ISOMSightServices.Util
{
    public interface IErrorLoggerUtility
    {

    }
}

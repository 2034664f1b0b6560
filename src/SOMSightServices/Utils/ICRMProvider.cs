/*
 * Declares ICRMProvider, with one method, GetCRMconnectionStrings, returning a string.
 */
using System;

namespace SOMSightServices.Utils
{
    public interface ICRMProvider
    {
        string GetCRMconnectionStrings();
    }
}

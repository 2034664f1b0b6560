/*
 * Stores and reads session values by string key, untyped or through a generic read.
 */
using System;

namespace ISOMSightServices
{
    public interface ISessionState
    {
        object Get(string pKey);

        T Get<T>(string pKey);

        void Store(string pKey, object pValue);
    }
}

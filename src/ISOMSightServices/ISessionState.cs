using System;

namespace ISOMSightServices
{
    /// <summary>
    /// ISessionState
    /// </summary>
    public interface ISessionState
    {
        object Get(string pKey);

        T Get<T>(string pKey);

        void Store(string pKey, object pValue);
    }
}

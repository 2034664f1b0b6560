using System;

namespace ISOMSightServices.Util
{
    /// <summary>
    /// IEncryptionService
    /// </summary>
    public interface IEncryptionService
    {

    }
}

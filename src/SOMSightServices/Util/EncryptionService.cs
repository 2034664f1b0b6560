using System;
using ISOMSightServices.Util;

namespace SOMSightServices.Util
{
    /// <summary>
    /// EncryptionService
    /// </summary>
    public class EncryptionService : IEncryptionService
    {

    }
}

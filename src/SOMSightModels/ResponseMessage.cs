using System;

namespace SOMSightModels
{
    /// <summary>
    /// ResponseMessage
    /// </summary>
    public class ResponseMessage<T>
    {
        public ResponseMessage(T pValue)
        {
        }
    }
}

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
            Value = pValue;
        }

        public T Value { get; set; }
    }
}

/*
 * A generic wrapper whose constructor takes the Value; Value stays settable afterwards.
 */
using System;

namespace SOMSightModels
{
    public class ResponseMessage<T>
    {
        public ResponseMessage(T pValue)
        {
            Value = pValue;
        }

        public T Value { get; set; }
    }
}

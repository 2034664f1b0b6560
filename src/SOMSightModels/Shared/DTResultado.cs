/*
 * A generic result: a Resultado flag, a Mensaje text and typed Data.
 */
using System;

namespace SOMSightModels.Shared
{
    public class DTResultado<T>
    {
        public bool Resultado { get; set; }

        public string Mensaje { get; set; }

        public T Data { get; set; }
    }
}

/*
 * An empty interface: no members are declared, so implementers owe nothing.
 */
using System;

namespace ISOMSightServices.Utils
{
    public interface ICodeGenerator
    {

    }
}

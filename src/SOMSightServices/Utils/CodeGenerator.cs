/*
 * Declares CodeGenerator, implementing ICodeGenerator, with no members of its own.
 */
using System;
using ISOMSightServices.Utils;

namespace SOMSightServices.Utils
{
    public class CodeGenerator : ICodeGenerator
    {

    }
}

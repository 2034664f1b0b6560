using System;
using ISOMSightServices.Utils;

namespace SOMSightServices.Utils
{
    /// <summary>
    /// CodeGenerator
    /// </summary>
    public class CodeGenerator : ICodeGenerator
    {

    }
}

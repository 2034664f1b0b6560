using System;

namespace ISOMSightServices.Utils
{
    /// <summary>
    /// ICodeGenerator
    /// </summary>
    public interface ICodeGenerator
    {

    }
}

using System;

namespace SOMSightModels
{
    /// <summary>
    /// ProblemDTO
    /// </summary>
    public class ProblemDTO
    {

    }
}

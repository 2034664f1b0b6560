using System;

namespace SOMSight.Models
{
    /// <summary>
    /// ProblemVM
    /// </summary>
    public class ProblemVM
    {

    }
}

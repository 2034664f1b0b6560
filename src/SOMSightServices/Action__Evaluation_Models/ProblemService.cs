using System;
using ISOMSightServices.Action__Evaluation_Models;

namespace SOMSightServices.Action__Evaluation_Models
{
    /// <summary>
    /// ProblemService
    /// </summary>
    public class ProblemService : IProblemService
    {

    }
}

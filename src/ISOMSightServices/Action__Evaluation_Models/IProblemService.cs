using System;

namespace ISOMSightServices.Action__Evaluation_Models
{
    /// <summary>
    /// IProblemService
    /// </summary>
    public interface IProblemService
    {

    }
}

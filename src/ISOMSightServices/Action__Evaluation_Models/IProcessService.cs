using System;

namespace ISOMSightServices.Action__Evaluation_Models
{
    /// <summary>
    /// IProcessService
    /// </summary>
    public interface IProcessService
    {

    }
}

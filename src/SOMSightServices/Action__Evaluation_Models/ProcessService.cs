using System;
using ISOMSightServices.Action__Evaluation_Models;

namespace SOMSightServices.Action__Evaluation_Models
{
    /// <summary>
    /// ProcessService
    /// </summary>
    public class ProcessService : IProcessService
    {

    }
}

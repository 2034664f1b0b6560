using System;

namespace ISOMSightServices.Action__Evaluation_Models
{
    /// <summary>
    /// IActivityService
    /// </summary>
    public interface IActivityService
    {

    }
}

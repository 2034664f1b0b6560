using System;
using ISOMSightServices.Action__Evaluation_Models;

namespace SOMSightServices.Action__Evaluation_Models
{
    /// <summary>
    /// ActivityService
    /// </summary>
    public class ActivityService : IActivityService
    {

    }
}

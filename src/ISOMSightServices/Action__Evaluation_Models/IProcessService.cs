/*
 * Declares a process service contract with nothing to implement.
 */
using System;

namespace ISOMSightServices.Action__Evaluation_Models
{
    public interface IProcessService
    {

    }
}

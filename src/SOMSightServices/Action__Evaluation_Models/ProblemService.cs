/*
 * Implements IProblemService; the class declares no members of its own.
 */
using System;
using ISOMSightServices.Action__Evaluation_Models;

namespace SOMSightServices.Action__Evaluation_Models
{
    public class ProblemService : IProblemService
    {

    }
}

/*
 * Empty view model; it declares no members.
 */
using System;

namespace SOMSight.Models
{
    public class ProblemVM
    {

    }
}

/*
 * Declares no members, so an instance holds no data at all.
 */
using System;

namespace SOMSight.Models
{
    public class DigitalTransformationVM
    {

    }
}

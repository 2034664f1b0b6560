/*
 * Data type with no members; instances carry no data.
 */
using System;

namespace SOMSightModels
{
    public class DigitalTransformationDTO
    {

    }
}

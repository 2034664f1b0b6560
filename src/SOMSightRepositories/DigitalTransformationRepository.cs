/*
 * Declares DigitalTransformationRepository, implementing its interface with no members of its own.
 */
using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class DigitalTransformationRepository : IDigitalTransformationRepository
    {

    }
}

/*
 * Declares DigitalTransformationPreLoadedRepository, implementing its interface with no members.
 */
using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class DigitalTransformationPreLoadedRepository : IDigitalTransformationPreLoadedRepository
    {

    }
}

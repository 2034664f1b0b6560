/*
 * Declares an empty repository contract that any class can implement unchanged.
 */
using System;

namespace ISOMSightRepositories
{
    public interface IDigitalTransformationRepository
    {

    }
}

/*
 * Declares a member-less interface; an implementing class must supply no methods.
 */
using System;

namespace ISOMSightRepositories
{
    public interface IDigitalTransformationPreLoadedRepository
    {

    }
}

/*
 * Declares an empty repository interface, so implementers need define no members.
 */
using System;

namespace ISOMSightRepositories
{
    public interface IProcessRepository
    {

    }
}

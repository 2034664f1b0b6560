/*
 * Declares a member-less repository contract that requires nothing of implementing types.
 */
using System;

namespace ISOMSightRepositories
{
    public interface IProblemRepository
    {

    }
}

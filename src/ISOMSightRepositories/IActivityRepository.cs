/*
 * Declares an activity repository contract that has no members to implement.
 */
using System;

namespace ISOMSightRepositories
{
    public interface IActivityRepository
    {

    }
}

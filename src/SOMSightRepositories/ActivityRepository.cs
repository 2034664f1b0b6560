/*
 * A repository class implementing IActivityRepository with no members declared.
 */
using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class ActivityRepository : IActivityRepository
    {

    }
}

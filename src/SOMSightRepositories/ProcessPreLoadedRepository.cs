/*
 * Declares a repository class for IProcessPreLoadedRepository that has no members of its own.
 */
using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class ProcessPreLoadedRepository : IProcessPreLoadedRepository
    {

    }
}

/*
 * Declares a repository class for IProcessRepository that has no members of its own.
 */
using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class ProcessRepository : IProcessRepository
    {

    }
}

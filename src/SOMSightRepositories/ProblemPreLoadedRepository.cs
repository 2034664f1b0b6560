/*
 * Declares ProblemPreLoadedRepository, implementing IProblemPreLoadedRepository with no members.
 */
using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class ProblemPreLoadedRepository : IProblemPreLoadedRepository
    {

    }
}

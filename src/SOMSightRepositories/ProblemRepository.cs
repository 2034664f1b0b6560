/*
 * Declares ProblemRepository, implementing IProblemRepository with no members of its own.
 */
using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class ProblemRepository : IProblemRepository
    {

    }
}

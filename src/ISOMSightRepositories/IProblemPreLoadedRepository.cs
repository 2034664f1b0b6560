/*
 * Declares an empty interface; implementing it adds no obligations to a class.
 */
using System;

namespace ISOMSightRepositories
{
    public interface IProblemPreLoadedRepository
    {

    }
}

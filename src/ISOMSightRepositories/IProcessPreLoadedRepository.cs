/*
 * Declares an interface with no members; any class may implement it as is.
 */
using System;

namespace ISOMSightRepositories
{
    public interface IProcessPreLoadedRepository
    {

    }
}

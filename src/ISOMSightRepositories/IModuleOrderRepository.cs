/*
 * Declares a repository interface holding no members for implementers to provide.
 */
using System;

namespace ISOMSightRepositories
{
    public interface IModuleOrderRepository
    {

    }
}

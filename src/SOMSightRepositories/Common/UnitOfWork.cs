/*
 * Declares UnitOfWork, implementing IUnitOfWork with no members yet.
 */
using System;
using ISOMSightRepositories.Common;

namespace SOMSightRepositories.Common
{
    public class UnitOfWork : IUnitOfWork
    {

    }
}

/*
 * Declares an empty unit-of-work contract, so implementers must provide no members.
 */
using System;

namespace ISOMSightRepositories.Common
{
    public interface IUnitOfWork
    {

    }
}

using System;
using ISOMSightRepositories.Common;

namespace SOMSightRepositories.Common
{
    /// <summary>
    /// UnitOfWork
    /// </summary>
    public class UnitOfWork : IUnitOfWork
    {

    }
}

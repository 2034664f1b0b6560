using System;

namespace ISOMSightRepositories.Common
{
    /// <summary>
    /// IUnitOfWork
    /// </summary>
    public interface IUnitOfWork
    {

    }
}

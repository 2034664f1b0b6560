using System;

namespace ISOMSightRepositories.Utils
{
    /// <summary>
    /// IEmailRepository
    /// </summary>
    public interface IEmailRepository
    {

    }
}

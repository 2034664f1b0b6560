using System;
using ISOMSightRepositories.Utils;

namespace SOMSightRepositories.Utils
{
    /// <summary>
    /// EmailRepository
    /// </summary>
    public class EmailRepository : IEmailRepository
    {

    }
}

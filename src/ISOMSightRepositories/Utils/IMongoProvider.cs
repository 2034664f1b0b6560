using System;

namespace ISOMSightRepositories.Utils
{
    /// <summary>
    /// IMongoProvider
    /// </summary>
    public interface IMongoProvider
    {
        string GetMongoConnection();
    }
}

/*
 * Supplies the MongoDB connection as a string through one member.
 */
using System;

namespace ISOMSightRepositories.Utils
{
    public interface IMongoProvider
    {
        string GetMongoConnection();
    }
}

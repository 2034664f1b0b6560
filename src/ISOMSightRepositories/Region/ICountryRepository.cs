using System;

namespace ISOMSightRepositories.Region
{
    /// <summary>
    /// ICountryRepository
    /// </summary>
    public interface ICountryRepository
    {

    }
}

using System;
using ISOMSightRepositories.Region;

namespace SOMSightRepositories.Region
{
    /// <summary>
    /// CountryRepository
    /// </summary>
    public class CountryRepository : ICountryRepository
    {

    }
}

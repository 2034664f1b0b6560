using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories.Region
{
    /// <summary>
    /// ICountryRepository: the countries of NS_TblCountry
    /// </summary>
    public interface ICountryRepository
    {
        IEnumerable<CountryDTO> GetAll();
    }
}

using System;

namespace SOMSight.Models.Countries
{
    /// <summary>
    /// CountryVM
    /// </summary>
    public class CountryVM
    {

    }
}

using System;

namespace SOMSightModels.Users
{
    /// <summary>
    /// FilterCompanyGridDTO
    /// </summary>
    public class FilterCompanyGridDTO
    {

    }
}

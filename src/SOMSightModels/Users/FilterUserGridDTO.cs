using System;

namespace SOMSightModels.Users
{
    /// <summary>
    /// FilterUserGridDTO
    /// </summary>
    public class FilterUserGridDTO
    {

    }
}

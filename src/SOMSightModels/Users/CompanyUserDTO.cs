using System;

namespace SOMSightModels.Users
{
    /// <summary>
    /// CompanyUserDTO
    /// </summary>
    public class CompanyUserDTO
    {

    }
}

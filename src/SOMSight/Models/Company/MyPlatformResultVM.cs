using System;

namespace SOMSight.Models.Company
{
    /// <summary>
    /// MyPlatformResultVM
    /// </summary>
    public class MyPlatformResultVM
    {

    }
}

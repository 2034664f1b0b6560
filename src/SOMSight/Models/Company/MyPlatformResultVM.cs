using System;

namespace SOMSight.Models.Company
{
    public class MyPlatformResultVM
    {

    }
}

using System;

namespace SOMSightModels.MyPlatform
{
    /// <summary>
    /// MyPlatformResultDTO
    /// </summary>
    public class MyPlatformResultDTO
    {

    }
}

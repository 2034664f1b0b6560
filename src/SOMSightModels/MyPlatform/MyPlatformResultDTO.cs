using System;

namespace SOMSightModels.MyPlatform
{
    public class MyPlatformResultDTO
    {

    }
}

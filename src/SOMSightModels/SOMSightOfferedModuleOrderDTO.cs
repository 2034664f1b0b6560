using System;

namespace SOMSightModels
{
    public class SOMSightOfferedModuleOrderDTO
    {

    }
}

using System;

namespace SOMSightModels
{
    public class ModuleOrderDTO
    {

    }
}

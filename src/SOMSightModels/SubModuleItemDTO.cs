using System;

namespace SOMSightModels
{
    public class SubModuleItemDTO
    {

    }
}

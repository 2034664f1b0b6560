using System;

namespace SOMSightModels
{
    public class SortOfferedInformationDTO
    {

    }
}

using System;

namespace SOMSightModels
{
    public class SortInformationDTO
    {

    }
}

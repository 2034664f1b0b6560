using System;

namespace SOMSightModels
{
    public class EditSubModularitySubmitDTO
    {

    }
}

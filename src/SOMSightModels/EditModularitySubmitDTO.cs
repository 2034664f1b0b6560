using System;

namespace SOMSightModels
{
    public class EditModularitySubmitDTO
    {

    }
}

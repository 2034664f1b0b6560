using System;

namespace SOMSightModels
{
    public class PlanDTO
    {

    }
}

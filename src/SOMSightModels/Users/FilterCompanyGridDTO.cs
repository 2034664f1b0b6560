using System;

namespace SOMSightModels.Users
{
    public class FilterCompanyGridDTO
    {

    }
}

using SOMSightModels.Users;
using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblPromoCodes
    /// </summary>
    public class NS_TblPromoCodes
    {

        public User ActivatedBy { get; set; }
    }
}

using SOMSightModels.Users;
using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblCampaign
    /// </summary>
    public class NS_TblCampaign
    {

        public User CreatedBy { get; set; }

        public User UpdatedBy { get; set; }
    }
}

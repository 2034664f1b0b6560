/*
 * Campaign record holding only the creating and last updating User objects.
 */
using SOMSightModels.Users;
using System;

namespace SOMSightModels
{
    public class NS_TblCampaign
    {

        public User CreatedBy { get; set; }

        public User UpdatedBy { get; set; }
    }
}

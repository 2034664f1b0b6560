/*
 * A class whose only member, ActivatedBy, references a User object.
 */
using SOMSightModels.Users;
using System;

namespace SOMSightModels
{
    public class NS_TblPromoCodes
    {

        public User ActivatedBy { get; set; }
    }
}

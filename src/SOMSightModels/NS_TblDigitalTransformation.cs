/*
 * A public class with no members, so its instances carry no data.
 */
using System;

namespace SOMSightModels
{
    public class NS_TblDigitalTransformation
    {

    }
}

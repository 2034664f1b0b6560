/*
 * Type with no members, so it carries no data.
 */
using System;

namespace SOMSightModels
{
    public class IndustryDTO
    {

    }
}

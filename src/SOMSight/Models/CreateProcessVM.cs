using System;

namespace SOMSight.Models
{
    /// <summary>
    /// CreateProcessVM
    /// </summary>
    public class CreateProcessVM
    {

    }
}

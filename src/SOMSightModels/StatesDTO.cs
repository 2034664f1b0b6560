using System;

namespace SOMSightModels
{
    /// <summary>
    /// StatesDTO
    /// </summary>
    public class StatesDTO
    {
        public int? Id { get; set; }

        public string Name { get; set; }
    }
}

/*
 * A named entry with a nullable Id; Name and Id may both be null.
 */
using System;

namespace SOMSightModels
{
    public class StatesDTO
    {
        public int? Id { get; set; }

        public string Name { get; set; }
    }
}

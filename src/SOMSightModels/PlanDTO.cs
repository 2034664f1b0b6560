/*
 * A minimal plan reference made of just an Id and PlanName.
 */
using System;

namespace SOMSightModels
{
    public class PlanDTO
    {
        public int Id { get; set; }
        public string PlanName { get; set; }
    }
}

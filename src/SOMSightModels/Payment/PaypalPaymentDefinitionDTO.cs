/*
 * One payment definition: Cycles, interval with a DAY-to-YEAR frequency, Regular or Trial type and
 * currency; PaypalPlan references a PaypalPlanDTO, whose PaymentDefinition lists these.
 */
using System;
using SOMSightModels.Shared;

namespace SOMSightModels.Payment
{
    public class PaypalPaymentDefinitionDTO
    {
        public int Cycles { get; set; }

        public int FrecuencyInterval { get; set; }

        public PaypalPaymentDefinitionFrequency Frecuency { get; set; }

        public PaypalPaymentDefinitionType Type { get; set; }

        public PaypalPlanDTO PaypalPlan { get; set; }

        public string Currency { get; set; }
    }
}

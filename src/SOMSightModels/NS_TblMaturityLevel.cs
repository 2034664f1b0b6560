/*
 * One maturity level row; summaries store this Code as GlobalMaturityLevelId, not its Id.
 */
using System;

namespace SOMSightModels
{
    public class NS_TblMaturityLevel
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string TranslatorTI { get; set; }
    }
}

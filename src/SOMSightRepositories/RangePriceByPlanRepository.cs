/*
 * Stores and reads plan prices, where each price is keyed by plan, device range and payment cycle.
 * GetPricesByRangeAsync lays out a plan's prices as one monthly/yearly pair per range.
 * SavePricesAsync takes such pairs and splits them back into one row per cycle. SetPaypalPlanId
 * records the external plan id of a single price row, and SavePricesAsync clears that id whenever
 * the price changes.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightModels.Payment;
using SOMSightModels.Shared;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// RangePriceByPlanRepository: the price of a plan for a device range and payment cycle (NS_TblRangePriceByPlan)
    /// </summary>
    public class RangePriceByPlanRepository : BaseRepository, IRangePriceByPlanRepository
    {
        private const string SELECT = "select Id, SOMSightPlanId, RangeId, PaymentTimeCycle, Value, PaypalPlanId from NS_TblRangePriceByPlan ";

        public RangePriceByPlanRepository(DbContext pContext) : base(pContext)
        {
        }

        public RangePriceByPlanDTO Get(int pSOMSightPlanId, PaymentTimeCycle pPaymentTimeCycle, int pRangeId)
        {
            // The enum is sent as its int value, because that is how the column is compared. The
            // method returns null when no price exists for that combination.
            return Connection.QueryFirstOrDefault<RangePriceByPlanDTO>(SELECT + "where SOMSightPlanId = @pSOMSightPlanId and PaymentTimeCycle = @pCycle and RangeId = @pRangeId",
                new { pSOMSightPlanId, pCycle = (int)pPaymentTimeCycle, pRangeId });
        }

        /// <summary>
        /// One row for each range of the tenant, with the plan's monthly and yearly prices (0 when not set)
        /// </summary>
        public Task<IEnumerable<SOMSightPlanPricesByRangeDTO>> GetPricesByRangeAsync(Guid pTenantId, int pPlanId)
        {
            // The range join does not refer to the plan, so the chosen plan pairs with every range
            // of the tenant, giving one row per range. Cycle 1 fills the monthly column and cycle
            // 12 the yearly one. A missing price reads as 0.
            return Connection.QueryAsync<SOMSightPlanPricesByRangeDTO>(@"select p.Id as SOMSightPlanId, p.PlanName, r.Id as RangeId, r.MinDevices, r.MaxDevices,
    coalesce(m.Value, 0) as ValueMontly, coalesce(y.Value, 0) as ValueAnual
from NS_TblSOMSightPlan p
join NS_TblDevicesByRange r on r.TenantId = @pTenantId
left join NS_TblRangePriceByPlan m on m.SOMSightPlanId = p.Id and m.RangeId = r.Id and m.PaymentTimeCycle = 1
left join NS_TblRangePriceByPlan y on y.SOMSightPlanId = p.Id and y.RangeId = r.Id and y.PaymentTimeCycle = 12
where p.Id = @pPlanId order by r.MinDevices, r.Id", new { pTenantId, pPlanId });
        }

        public Task SavePricesAsync(IEnumerable<SOMSightPlanPricesByRangeDTO> pPrices)
        {
            // Each input row becomes two rows, one for Monthly and one for Yearly.
            var _rows = pPrices.SelectMany(p => new[]
            {
                new { p.SOMSightPlanId, p.RangeId, Cycle = (int)PaymentTimeCycle.Monthly, Value = p.ValueMontly },
                new { p.SOMSightPlanId, p.RangeId, Cycle = (int)PaymentTimeCycle.Yearly, Value = p.ValueAnual }
            });
            // Dapper runs the statement once per row. An existing row for the same plan, range and
            // cycle is updated instead of duplicated. PaypalPlanId survives only if the value is
            // unchanged: 10 to 10 keeps it, while 10 to 12 leaves the case without a match, which
            // sets it to null.
            return Connection.ExecuteAsync(@"insert into NS_TblRangePriceByPlan (SOMSightPlanId, RangeId, PaymentTimeCycle, Value) values (@SOMSightPlanId, @RangeId, @Cycle, @Value)
on conflict (SOMSightPlanId, RangeId, PaymentTimeCycle) do update set Value = excluded.Value,
    PaypalPlanId = case when NS_TblRangePriceByPlan.Value = excluded.Value then NS_TblRangePriceByPlan.PaypalPlanId end", _rows);
        }

        public void SetPaypalPlanId(int pId, string pPaypalPlanId)
        {
            // The row is matched by its own Id, not by plan, range and cycle.
            Connection.Execute("update NS_TblRangePriceByPlan set PaypalPlanId = @pPaypalPlanId where Id = @pId", new { pId, pPaypalPlanId });
        }
    }
}

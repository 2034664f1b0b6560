/*
 * Tracks a PayPal billing agreement from its token to its executed agreement, and records the
 * subscription payments sent for it. Insert stores the token first. Activate then matches that
 * token and user to set the agreement id and update the user's plan. SetState and the payments are
 * keyed by that agreement id afterwards.
 */
using System;
using System.Data.Entity;
using Dapper;
using ISOMSightRepositories.Paypal;
using SOMSightModels.Payment;
using SOMSightRepositories.Common;

namespace SOMSightRepositories.Paypal
{
    /// <summary>
    /// PayPalBillingAgreementRepository: the PayPal billing agreements of the users (NS_TblPaypalBillingAgreement)
    /// and their subscription payments (NS_TblPaypalSubscriptionPayment)
    /// </summary>
    public class PayPalBillingAgreementRepository : BaseRepository, IPayPalBillingAgreementRepository
    {
        public PayPalBillingAgreementRepository(DbContext pContext) : base(pContext)
        {
        }

        public void Insert(string pToken, Guid pUserId, int pRangePriceByPlanId, string pState)
        {
            Connection.Execute("insert into NS_TblPaypalBillingAgreement (Token, UserId, RangePriceByPlanId, State) values (@pToken, @pUserId, @pRangePriceByPlanId, @pState)",
                new { pToken, pUserId, pRangePriceByPlanId, pState });
        }

        /// <summary>
        /// Records the executed agreement of the user and gives the user its plan for one payment cycle
        /// </summary>
        public bool Activate(string pToken, Guid pUserId, string pAgreementId, string pState)
        {
            // Two statements run in one command. The new end date runs from the later of now and
            // the current end. With a 12-month cycle, an end 3 months ahead moves to 15 months
            // ahead, while an expired or null end becomes now plus 12 months.
            return Connection.Execute(@"update NS_TblPaypalBillingAgreement set AgreementId = @pAgreementId, State = @pState where Token = @pToken and UserId = @pUserId;
update NS_TblUser u set SOMSightPlanId = rp.SOMSightPlanId, RangePriceByPlanId = rp.Id, PlanStatus = 1,
    PlanEndDate = greatest(now(), coalesce(u.PlanEndDate, now())) + make_interval(months => rp.PaymentTimeCycle)
from NS_TblPaypalBillingAgreement a join NS_TblRangePriceByPlan rp on rp.Id = a.RangePriceByPlanId
where a.Token = @pToken and a.UserId = @pUserId and u.Id = a.UserId", new { pToken, pUserId, pAgreementId, pState }) > 0;
        }

        public void SetState(string pAgreementId, string pState)
        {
            // Matches by AgreementId, so it only reaches agreements that Activate has already
            // filled in.
            Connection.Execute("update NS_TblPaypalBillingAgreement set State = @pState where AgreementId = @pAgreementId", new { pAgreementId, pState });
        }

        public void RegisterPayment(SubscriptionPaymentNotificationDTO pNotification)
        {
            // on conflict (SaleId) keeps repeated notifications of one sale to a single row; a
            // missing amount stores a null Total and Currency.
            Connection.Execute(@"insert into NS_TblPaypalSubscriptionPayment (SaleId, AgreementId, State, Total, Currency)
values (@id, @billing_agreement_id, @state, @Total, @Currency) on conflict (SaleId) do nothing",
                new { pNotification.id, pNotification.billing_agreement_id, pNotification.state, Total = pNotification.amount?.total, Currency = pNotification.amount?.currency });
        }
    }
}

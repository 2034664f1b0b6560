using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// PromoCodesRepository
    /// </summary>
    public class PromoCodesRepository : IPromoCodesRepository
    {

    }
}

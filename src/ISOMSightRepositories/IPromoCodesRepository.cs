using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IPromoCodesRepository
    /// </summary>
    public interface IPromoCodesRepository
    {

    }
}

using System;
using System.Collections.Generic;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IMaturityLevelRepository: the maturity levels (A, B, C) that score the answer options
    /// </summary>
    public interface IMaturityLevelRepository
    {
        IEnumerable<NS_TblMaturityLevel> GetAll();
    }
}

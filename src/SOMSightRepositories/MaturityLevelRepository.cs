/*
 * Reads all maturity levels, with their id, code and translator identifier, from
 * NS_TblMaturityLevel using Dapper, synchronously.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// MaturityLevelRepository: the maturity levels of NS_TblMaturityLevel
    /// </summary>
    public class MaturityLevelRepository : BaseRepository, IMaturityLevelRepository
    {
        public MaturityLevelRepository(DbContext pContext) : base(pContext)
        {
        }

        public IEnumerable<NS_TblMaturityLevel> GetAll()
        {
            // Ordered by Id, so callers always see the levels in the same sequence.
            return Connection.Query<NS_TblMaturityLevel>("select Id, Code, TranslatorTI from NS_TblMaturityLevel order by Id");
        }
    }
}

using System.Configuration;
using System.Data.Entity;
using Npgsql;

namespace SOMSightRepositories
{
    /// <summary>
    /// The request's database context over the "SOMSightContext" PostgreSQL connection; the
    /// repositories query its connection with Dapper
    /// </summary>
    public class SOMSightContext : DbContext
    {
        static SOMSightContext()
        {
            Database.SetInitializer<SOMSightContext>(null);
        }

        public SOMSightContext() : base(new NpgsqlConnection(ConfigurationManager.ConnectionStrings["SOMSightContext"].ConnectionString), true)
        {
        }
    }
}

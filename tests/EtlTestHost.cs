/*
 * Base for every test fixture. It registers the library against a server given by environment
 * variables, gives each host its own metadata database, and creates that schema. It also offers
 * helpers that make contexts and run raw SQL. Services is read from the library's static provider
 * after registration, and Use writes it back before a test class runs.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MySqlConnector;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;
using PRIRONOR.PACKAGE.ETLEFENTITY;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.DependencyInjection;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using PRIRONOR.PACKAGE.ETLEFENTITY.Context;
using PRIRONOR.PACKAGE.ETLEFENTITY.DependencyInjection;
using Xunit;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Tests
{
    /// <summary>
    /// Tests that set EtlScopeServerProvider.ServiceProvider share this collection, so they never run in parallel.
    /// </summary>
    [CollectionDefinition("db", DisableParallelization = true)]
    public class DbCollection { }

    /// <summary>
    /// Registers the library as README shows, against the local MariaDB, with a metadata database of its own.
    /// </summary>
    public class EtlTestHost : IDisposable
    {
        /// <summary>
        /// Each setting falls back to a local default when its variable is unset; a non-numeric
        /// ETL_DB_PORT throws while the type initializes.
        /// </summary>
        public static readonly string Host = Environment.GetEnvironmentVariable("ETL_DB_HOST") ?? "127.0.0.1";
        public static readonly int Port = int.Parse(Environment.GetEnvironmentVariable("ETL_DB_PORT") ?? "3306");
        public static readonly string User = Environment.GetEnvironmentVariable("ETL_DB_USER") ?? "etl_test";
        public static readonly string Password = Environment.GetEnvironmentVariable("ETL_DB_PASSWORD") ?? "etl_test";

        public string MetaDb { get; }
        public IServiceProvider Services { get; }

        public EtlTestHost() : this("etl_test_meta") { }

        protected EtlTestHost(string metaDb)
        {
            MetaDb = metaDb;
            // Dropping first means each host starts from an empty metadata database, even if an
            // earlier one was never disposed.
            Sql($"DROP DATABASE IF EXISTS `{metaDb}`");
            var connection = $"Server={Host};Port={Port};Database={metaDb};User ID={User};Password={Password};";
            var services = new ServiceCollection();
            services.AddLogging();
            // The writing and reading contexts use the same string, so reads see writes at once.
            services.AddReadWriteSplittingDbContextPool<EtlContext, EtlROContext>(connection, connection, 8, new Version(10, 11, 0), ServerType.MariaDb);
            var server = new WdCommonQueryConnectionModel { Host = Host, Port = Port, UserID = User, Password = Password };
            // The common query layer gets one server entry, without a database name, for both
            // writing and reading.
            services.AddCommonQueryOptions(new WdCommonQueryOptions { RW = server, RO = server });
            // Taken from the library's static provider after the registrations above, rather than
            // built from the collection.
            Services = EtlScopeServerProvider.ServiceProvider;
            using var context = NewContext();
            // Creates the metadata database and its tables from the EtlContext model.
            context.Database.EnsureCreated();
        }

        /// <summary>Points the library's static provider at this host; each test class calls it first.</summary>
        public void Use() => EtlScopeServerProvider.ServiceProvider = Services;

        /// <summary>
        /// Built straight from the registered options, outside any scope or pool, so the caller
        /// must dispose it.
        /// </summary>
        public EtlContext NewContext() => new EtlContext(Services.GetRequiredService<DbContextOptions<EtlContext>>());

        /// <summary>Runs SQL on the server, outside any database.</summary>
        public static void Sql(string sql)
        {
            // AllowUserVariables lets scripts use @ variables without their being read as command
            // parameters.
            using var conn = new MySqlConnection($"Server={Host};Port={Port};User ID={User};Password={Password};AllowUserVariables=true;");
            conn.Open();
            using var cmd = new MySqlCommand(sql, conn);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Drops only the metadata database; hosts with more databases override this.
        /// </summary>
        public virtual void Dispose() => Sql($"DROP DATABASE IF EXISTS `{MetaDb}`");
    }
}

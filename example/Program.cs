/*
 * Runs one sample query end to end. It reads a condition and connection settings from the command
 * line, the environment or built-in defaults, and registers the read-write and read-only contexts
 * and the common-query options against one server. It then creates and seeds the metadata database
 * if needed and prints the paged result as indented JSON.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;
using PRIRONOR.PACKAGE.ETLEFENTITY;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.DependencyInjection;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using PRIRONOR.PACKAGE.ETLEFENTITY.Context;
using PRIRONOR.PACKAGE.ETLEFENTITY.DependencyInjection;

// Usage: dotnet run --project example -- '<WdEncodeQueryCondition JSON>' [host] [port] [user] [password] [metadata database]
// Settings left out come from ETL_DB_HOST, ETL_DB_PORT, ETL_DB_USER, ETL_DB_PASSWORD, ETL_DB_NAME, else the defaults below.
string Setting(int index, string variable, string fallback) =>
    args.Length > index ? args[index] : Environment.GetEnvironmentVariable(variable) ?? fallback;

// With no argument, the built-in condition asks for two encodes, filters F90001V equal to 000001,
// and sets Current 0 and Psize 10; malformed JSON makes DeserializeObject throw before any
// database work.
var condition = JsonConvert.DeserializeObject<WdEncodeQueryCondition>(args.Length > 0 ? args[0]
    : "{\"List\":[\"F90001V\",\"F90002V\"],\"Where\":[{\"Encode\":\"F90001V\",\"State\":1,\"Value\":\"000001\"}],\"Current\":0,\"Psize\":10}");
var host = Setting(1, "ETL_DB_HOST", "127.0.0.1");
// int.Parse throws on a non-numeric port, whichever source supplied it.
var port = int.Parse(Setting(2, "ETL_DB_PORT", "3306"));
var user = Setting(3, "ETL_DB_USER", "etl_test");
var password = Setting(4, "ETL_DB_PASSWORD", "etl_test");
var database = Setting(5, "ETL_DB_NAME", "etl_example_meta");

var connection = $"Server={host};Port={port};Database={database};User ID={user};Password={password};";
var services = new ServiceCollection();
services.AddLogging();
// Both the read-write and the read-only side get the same connection string, so reads and writes
// go to one server, declared as MariaDB 10.11.0.
services.AddReadWriteSplittingDbContextPool<EtlContext, EtlROContext>(connection, connection, 16, new Version(10, 11, 0), ServerType.MariaDb);
var server = new WdCommonQueryConnectionModel { Host = host, Port = port, UserID = user, Password = password };
services.AddCommonQueryOptions(new WdCommonQueryOptions { RW = server, RO = server });

// The options come from EtlScopeServerProvider.ServiceProvider, not from a provider built from
// services here; the context is disposed before the query runs.
using (var context = new EtlContext(EtlScopeServerProvider.ServiceProvider.GetRequiredService<DbContextOptions<EtlContext>>()))
{
    context.Database.EnsureCreated();
    // EnsureCreated leaves an existing database alone, and seeding keys on this JoinDb row, so
    // sample.sql runs again on a later start only if that row is still missing.
    if (!context.JoinDb.Any(db => db.Name == "etl_sample_data"))
    {
        context.Database.ExecuteSqlRaw(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sample.sql")));
    }
}

var result = await condition.QueryPagingData();
Console.WriteLine(JsonConvert.SerializeObject(result, Formatting.Indented));

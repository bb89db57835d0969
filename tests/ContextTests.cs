/*
 * Checks that registering the library wires up both the writing EtlContext and the read-only
 * EtlROContext against one metadata database. The first test writes a small graph of join metadata
 * through a fresh EtlContext and reads it back through a scoped EtlROContext. The second test
 * registers again through the overload without a server version and runs one query on each
 * context.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using PRIRONOR.PACKAGE.ETLEFENTITY.Context;
using PRIRONOR.PACKAGE.ETLEFENTITY.DependencyInjection;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;
using Xunit;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Tests
{
    /// <summary>
    /// Fixture whose metadata database is named etl_test_context, apart from the names the other
    /// hosts use.
    /// </summary>
    public class ContextHost : EtlTestHost
    {
        public ContextHost() : base("etl_test_context") { }
    }

    [Collection("db")]
    public class ContextTests : IClassFixture<ContextHost>
    {
        private readonly ContextHost host;

        public ContextTests(ContextHost host)
        {
            this.host = host;
            // Every test class in the "db" collection shares the static provider, so each one
            // points it back at its own host before any test reads it.
            host.Use();
        }

        [Fact]
        public void RegistrationStoresAndReadsJoinMetadataThroughBothContexts()
        {
            // Resolving WdDynamicQuery here shows that the host's registration is reachable
            // through the static provider.
            Assert.NotNull(EtlScopeServerProvider.ServiceProvider.GetService<WdDynamicQuery>());

            using (var context = host.NewContext())
            {
                var db = new EtlJoinDb { Name = "etl_ctx_data" };
                var left = new EtlJoinTable { TableName = "left_table", JoinDb = db, NormalDataTables = new List<uint> { 7 } };
                var right = new EtlJoinTable { TableName = "right_table", JoinDb = db };
                var code = new EtlJoinField { FieldName = "code", Encode = "C001", JoinTable = left, SortingValues = new List<object> { "a", 1L } };
                var other = new EtlJoinField { FieldName = "code", Encode = "C002", JoinTable = right };
                context.Encode.AddRange(
                    new EtlEncode { Code = "C001", Name = "left code", CurrentStatus = 401 },
                    new EtlEncode { Code = "C002", Name = "right code", CurrentStatus = 401 });
                context.JoinField.AddRange(code, other);
                // This save assigns the Id values of left, right, code and other. The relationship
                // below refers to those Ids and not to the objects, so it can only be built after
                // this save.
                context.SaveChanges();
                context.TableRelationship.Add(new EtlTableRelationship
                {
                    LeftTableId = left.Id,
                    RightTableId = right.Id,
                    TableRefJoinField = new List<EtlTableRelationshipJoinField> { new EtlTableRelationshipJoinField { LeftFieldId = code.Id, RightFieldId = other.Id } }
                });
                context.SaveChanges();
            }

            // A new scope gives a separate context with its own change tracker, so the asserts
            // read what was stored and not the objects created above.
            using var scope = host.Services.CreateScope();
            var ro = scope.ServiceProvider.GetRequiredService<EtlROContext>();
            var table = ro.JoinTable.Include(t => t.JoinDb).Include(t => t.JoinField).ThenInclude(f => f.EtlEncode)
                .Include(t => t.TableRelationshipLeft).ThenInclude(r => r.TableRefJoinField).ThenInclude(f => f.RightField)
                .Single(t => t.TableName == "left_table");
            Assert.Equal("etl_ctx_data", table.JoinDb.Name);
            // Both list properties must come back with their values and element types; the 1L in
            // SortingValues has to return as a long, or the object comparison fails.
            Assert.Equal(new List<uint> { 7 }, table.NormalDataTables);
            var field = Assert.Single(table.JoinField);
            Assert.Equal("left code", field.EtlEncode.Name);
            Assert.Equal(new List<object> { "a", 1L }, field.SortingValues);
            var join = Assert.Single(Assert.Single(table.TableRelationshipLeft).TableRefJoinField);
            Assert.Equal("C002", join.RightField.Encode);
            // Each code is matched by exactly one join field, C001 by code and C002 by other, so
            // both are counted.
            Assert.Equal(2, ro.Encode.Include(e => e.JoinField).Count(e => e.JoinField.Any()));
        }

        [Fact]
        public void RegistrationWithoutAVersionDetectsTheServer()
        {
            var connection = $"Server={EtlTestHost.Host};Port={EtlTestHost.Port};Database={host.MetaDb};User ID={EtlTestHost.User};Password={EtlTestHost.Password};";
            // This overload gets only the two connection strings, with no pool size, version or
            // server type; its provider is disposed at the end of the test.
            using var services = new ServiceCollection().AddReadWriteSplittingDbContextPool<EtlContext, EtlROContext>(connection, connection).BuildServiceProvider();
            using var scope = services.CreateScope();

            // No code named "none" is stored, so the 0 only proves that each context opened a
            // connection and ran a query.
            Assert.Equal(0, scope.ServiceProvider.GetRequiredService<EtlContext>().Encode.Count(e => e.Code == "none"));
            Assert.Equal(0, scope.ServiceProvider.GetRequiredService<EtlROContext>().Encode.Count(e => e.Code == "none"));
        }
    }
}

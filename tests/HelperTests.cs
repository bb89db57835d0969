/*
 * Seeds a tree of encode categories and a set of encode codes, then checks the category and code
 * helpers, the QueryTree loader, EtlDataBase connection building and WdSqlHelper reads and writes.
 * HelperHost builds its metadata database through the EtlTestHost base and also creates a separate
 * data database with one small table. That data database is dropped in Dispose before the base
 * cleanup runs. The tests share this fixture and call Use on it when they are constructed.
 * SqlHelperWritesThroughRwAndReadsThroughRo inserts three rows, and every later read in that test
 * depends on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using MySqlConnector;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.DBContext;
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Encode;
using Xunit;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Tests
{
    /// <summary>
    /// Encode categories 101 (child prefix A01, children 101001 and the soft-deleted 101002) and 102 (no prefix,
    /// holding 101003), codes under A01, and a data database with a small table for WdSqlHelper.
    /// </summary>
    public class HelperHost : EtlTestHost
    {
        public const string DataDb = "etl_test_helpers_data";

        public HelperHost() : base("etl_test_helpers")
        {
            // The data database is dropped first, so a database left over from an earlier run does
            // not block its creation.
            Sql($"DROP DATABASE IF EXISTS `{DataDb}`; CREATE DATABASE `{DataDb}`; CREATE TABLE `{DataDb}`.`item` (`ID` INT AUTO_INCREMENT PRIMARY KEY, `name` VARCHAR(16), `n` INT);");
            using var context = NewContext();
            context.EncodeCategory.AddRange(
                new EtlEncodeCategory { Code = 101, Name = "a", ChildPrefix = "A01" },
                new EtlEncodeCategory { Code = 102, Name = "b" },
                new EtlEncodeCategory { Code = 101001, Name = "a1", ParentCode = 101 },
                new EtlEncodeCategory { Code = 101002, Name = "a2", ParentCode = 101, IsDelete = 1 },
                new EtlEncodeCategory { Code = 101003, Name = "b1", ParentCode = 102 });
            // A01-1 and A01-2 do not follow the prefix-number-suffix pattern, A01002N is
            // soft-deleted, and A01004V is the highest numbered code under A01.
            context.Encode.AddRange(new[] { "A01001N", "A01002N", "A01-1", "A01-2", "A01004V" }
                .Select(code => new EtlEncode { Code = code, Name = code, IsDelete = (sbyte)(code == "A01002N" ? 1 : 0) }));
            context.SaveChanges();
        }

        public override void Dispose()
        {
            // Drops the data database before the base class disposes, because the base only knows
            // about its own database.
            Sql($"DROP DATABASE IF EXISTS `{DataDb}`");
            base.Dispose();
        }
    }

    [Collection("db")]
    public class HelperTests : IClassFixture<HelperHost>
    {
        private readonly HelperHost host;

        public HelperTests(HelperHost host)
        {
            this.host = host;
            host.Use();
        }

        [Fact]
        public void GeneratedChildrenCodeCountsThePrefixAndStepsPastTakenCodes()
        {
            // A01004V is already stored, so the expected A01005V lies past it. Category 101 must
            // carry a ChildPrefix, otherwise generation throws, as it does for 102.
            Assert.Equal("A01005V", new EtlEncodeCategory { Code = 101 }.GeneratedChildrenCode("V"));

            Assert.Equal("分类不能为空！", Assert.Throws<Exception>(() => ((EtlEncodeCategory)null).GeneratedChildrenCode()).Message);
            Assert.Equal("分类不存在！", Assert.Throws<Exception>(() => new EtlEncodeCategory { Code = 999 }.GeneratedChildrenCode()).Message);
            Assert.Equal("当前编码没有自动生成规则", Assert.Throws<Exception>(() => new EtlEncodeCategory { Code = 102 }.GeneratedChildrenCode()).Message);
        }

        [Fact]
        public void GeneratedChildrenCategoryCodeNumbersTheChildrenOfTheCategory()
        {
            // Category 102 has one child, giving 102002. Category 101 has two children, counting
            // the soft-deleted 101002, and 101003 is already held under 102, so the expected value
            // steps on to 101004.
            Assert.Equal("102002", new EtlEncodeCategory { Code = 102 }.GeneratedChildrenCategoryCode());
            Assert.Equal("101004", new EtlEncodeCategory { Code = 101 }.GeneratedChildrenCategoryCode());

            Assert.Equal("分类不能为空！", Assert.Throws<Exception>(() => ((EtlEncodeCategory)null).GeneratedChildrenCategoryCode()).Message);
            Assert.Equal("分类不存在！", Assert.Throws<Exception>(() => new EtlEncodeCategory { Code = 999 }.GeneratedChildrenCategoryCode()).Message);
        }

        [Fact]
        public async Task QueryTreeGivesEachParentItsOwnChildren()
        {
            using var context = host.NewContext();
            // Roots are the categories with no parent. The soft-deleted 101002 does not appear
            // among 101's children.
            var tree = await context.QueryTree<EtlEncodeCategory>(c => c.ParentCode == null);

            Assert.Equal(new uint[] { 101, 102 }, tree.Select(c => c.Code).OrderBy(c => c));
            Assert.Equal(101001u, Assert.Single(tree.Single(c => c.Code == 101).Children).Code);
            Assert.Equal(101003u, Assert.Single(tree.Single(c => c.Code == 102).Children).Code);
            Assert.Empty(tree.Single(c => c.Code == 101).Children.Single().Children);
            // The second predicate filters the children only; root 102 is still returned but
            // without 101003.
            var narrowed = await context.QueryTree<EtlEncodeCategory>(c => c.ParentCode == null, c => c.Code != 101003);
            Assert.Empty(narrowed.Single(c => c.Code == 102).Children);
        }

        [Fact]
        public void EtlDataBaseBuildsAndOpensConnectionsAsDev()
        {
            // WritePort 3399 exists only to tell the two connection strings apart; it is never
            // connected to.
            var dataBase = new EtlDataBase { Host = EtlTestHost.Host, ReadPort = EtlTestHost.Port, WritePort = 3399, Name = HelperHost.DataDb };
            Assert.Contains($"port={EtlTestHost.Port};", dataBase.CreateConnectionStr(EtlConnectionOption.ReadOnly));
            Assert.Contains("port=3399;", dataBase.CreateConnectionStr(EtlConnectionOption.ReadWrite));
            // CreateConnection returns the connection unopened; CreateOpenConnection below is the
            // form that opens it.
            Assert.Equal(System.Data.ConnectionState.Closed, dataBase.CreateConnection().State);

            using (var connection = dataBase.CreateOpenConnection())
            {
                using var command = new MySqlCommand("SELECT CURRENT_USER()", connection);
                Assert.StartsWith("dev@", (string)command.ExecuteScalar());
                // A non-empty Ssl_cipher session value shows that the connection is encrypted with
                // TLS.
                using var cipher = new MySqlCommand("SHOW SESSION STATUS LIKE 'Ssl_cipher'", connection).ExecuteReader();
                Assert.True(cipher.Read());
                Assert.NotEmpty(cipher.GetString(1));
            }

            Assert.Equal("host为空!", Assert.Throws<Exception>(() => new EtlDataBase { ReadPort = 1, WritePort = 1, Name = "x" }.CreateConnectionStr(EtlConnectionOption.ReadOnly)).Message);
            // WritePort is missing while ReadPort is set, and the port error is still raised for a
            // read-only string, so both ports are checked.
            Assert.Equal("port为空!", Assert.Throws<Exception>(() => new EtlDataBase { Host = "h", ReadPort = 1, Name = "x" }.CreateConnectionStr(EtlConnectionOption.ReadOnly)).Message);
            Assert.Equal("database为空!", Assert.Throws<Exception>(() => new EtlDataBase { Host = "h", ReadPort = 1, WritePort = 1 }.CreateConnectionStr(EtlConnectionOption.ReadOnly)).Message);
        }

        [Fact]
        public void SqlHelperWritesThroughRwAndReadsThroughRo()
        {
            var options = host.Services.GetRequiredService<WdCommonQueryOptions>();
            // The read-only side points at port 1 where nothing listens, so the insert can only
            // succeed over the RW connection.
            var writer = new WdSqlHelper(new WdCommonQueryOptions { RW = options.RW, RO = new WdCommonQueryConnectionModel { Host = EtlTestHost.Host, Port = 1 } }, NullLogger<WdSqlHelper>.Instance);
            var insert = new WdSqlParam
            {
                DbName = HelperHost.DataDb,
                Sql = "INSERT INTO `item` (`name`, `n`) VALUES (@a, 1), (@b, 2), (@c, 3)",
                Params = new List<MySqlParameter> { new MySqlParameter("@a", "one"), new MySqlParameter("@b", "two"), new MySqlParameter("@c", "three") },
            };
            Assert.Equal(3, writer.ExecuteNonQuery(insert));

            var helper = host.Services.GetRequiredService<WdSqlHelper>();
            // Builds a parameter for the table database with @n bound only when a value is given;
            // a null value leaves Params null.
            WdSqlParam Select(string sql, object n = null) => new WdSqlParam
            {
                DbName = HelperHost.DataDb,
                Sql = sql,
                Params = n == null ? null : new List<MySqlParameter> { new MySqlParameter("@n", n) },
            };
            using (var reader = helper.SelectReader(Select("SELECT `name` FROM `item` WHERE `n` >= @n ORDER BY `n`", 2)))
            {
                var names = new List<string>();
                while (reader.Read()) names.Add(reader.GetString(0));
                Assert.Equal(new[] { "two", "three" }, names);
            }
            Assert.Equal(3, helper.SelectDataTable(Select("SELECT * FROM `item`")).Rows.Count);
            // SelectDataSet takes no database name here, so both statements qualify the table with
            // the database, and each statement yields its own table.
            var set = helper.SelectDataSet($"SELECT `n` FROM `{HelperHost.DataDb}`.`item` WHERE `n` = @n; SELECT COUNT(*) FROM `{HelperHost.DataDb}`.`item`;",
                new List<MySqlParameter> { new MySqlParameter("@n", 3) });
            Assert.Equal(2, set.Tables.Count);
            // MySQL returns COUNT(*) as BIGINT, which reads back as a long.
            Assert.Equal(3L, set.Tables[1].Rows[0][0]);
            // The query matches three rows, but SelectSingleRow hands back a reader that gives
            // only the first row.
            using (var row = helper.SelectSingleRow(Select("SELECT `name` FROM `item` ORDER BY `n` DESC")))
            {
                Assert.True(row.Read());
                Assert.Equal("three", row.GetString(0));
                Assert.False(row.Read());
            }
            // The SUM of 1 + 2 + 3 = 6 comes back from MySQL as a decimal.
            Assert.Equal(6m, helper.SelectSingleValue<decimal>(Select("SELECT SUM(`n`) FROM `item`")));
            // With no matching row, the scalar converts to null for a reference type.
            Assert.Null(helper.SelectSingleValue<string>(Select("SELECT `name` FROM `item` WHERE `n` = @n", 9)));
        }

        [Fact]
        public void GetServiceNamesTheTypeThatNothingRegistered()
        {
            // The fixture type is never registered with the service provider, so GetService throws
            // an error that names the type.
            var error = Assert.Throws<Exception>(() => EtlScopeServerProvider.ServiceProvider.GetService<HelperHost>());
            Assert.Equal("GetService Type HelperHost is null", error.Message);
        }
    }
}

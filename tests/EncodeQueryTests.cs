/*
 * Runs encode-based queries against the EncodeHost data. Each condition is JSON that names codes
 * in List, Where, WhereOr, WhereOrArrayAnd, Sort and GPBField. The library maps each code to a
 * join field, picks a main table, may join extra through the stored relationship, and returns rows
 * keyed by code. Expected counts and values are traced from the nine report rows and four extra
 * rows the host inserts. The last test analyses two conditions at once and checks that the value,
 * data-set and raw-SQL paths give the same numbers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using Xunit;
using static PRIRONOR.PACKAGE.ETLEFENTITY.Tests.EncodeHost;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Tests
{
    [Collection("db")]
    public class EncodeQueryTests : IClassFixture<EncodeHost>
    {
        private readonly EncodeHost host;

        public EncodeQueryTests(EncodeHost host)
        {
            this.host = host;
            host.Use();
        }

        /// <summary>
        /// Deserializes the JSON and runs the paging query; every test below that checks Total goes
        /// through here.
        /// </summary>
        private static async Task<WdQueryRes> Page(string json) => await Condition(json).QueryPagingData();

        [Fact]
        public async Task QueryPagingDataReturnsOnePageAndTheTotal()
        {
            // Five report rows have that merge_type. With Current 1 and Psize 2, the expected
            // records are the second and third of those five in code-then-date order: 000001 of
            // 2024 (revenue 120), then 000002. So a Current of 1 starts one row in.
            var res = await Page(@"{List:['F90001V','F91996D','S001N'], Where:[{Encode:'F91997V',State:1,Value:'合并报表'}],
                Sort:[{Encode:'F90001V',State:1},{Encode:'F91996D',State:1}], Current:1, Psize:2}");

            Assert.Equal(5, res.Total);
            Assert.Equal(2, res.Count);
            // F91997V is used only in Where and is not returned; only the List codes become keys.
            Assert.Equal(new[] { "F90001V", "F91996D", "S001N" }, res.Records[0].Keys.OrderBy(k => k));
            Assert.Equal("000001", res.Records[0]["F90001V"]);
            Assert.Equal(new DateTime(2024, 12, 31), res.Records[0]["F91996D"]);
            // revenue is DECIMAL in the table, yet the record holds the double 120.0.
            Assert.Equal(120.0, res.Records[0]["S001N"]);
            Assert.Equal("000002", res.Records[1]["F90001V"]);
        }

        [Fact]
        public async Task QueryDataAndQuerySingleDataReturnRowsOnly()
        {
            const string json = "{List:['F90001V','S002N'], Where:[{Encode:'F90001V',State:1,Value:'600000'}], Sort:[{Encode:'S002N',State:2}], Current:0, Psize:10}";

            var rows = await Condition(json).QueryData();
            // The four 600000 rows have profits 20, 15, 21 and -16; the expected order runs from
            // largest to smallest.
            Assert.Equal(new object[] { 21.0, 20.0, 15.0, -16.0 }, rows.Select(r => r["S002N"]));

            // The result is a list of dictionaries holding one row, the top of the same sort.
            var single = Assert.IsType<List<Dictionary<string, object>>>(await Condition(json).QuerySingleData());
            Assert.Equal(21.0, Assert.Single(single)["S002N"]);
        }

        /// <summary>
        /// Each case counts matching report rows out of nine. Null and the string 'null' both match
        /// only the row whose remark is NULL, and 'not null' matches the other eight. Both list
        /// forms of State 8 match the four 000001 rows plus the 000002 row, and an empty list
        /// matches nothing.
        /// </summary>
        [Theory]
        [InlineData("{Encode:'F90001V',State:1,Value:'000002'}", 1)]
        [InlineData("{Encode:'S003V',State:1,Value:null}", 1)]
        [InlineData("{Encode:'S003V',State:1,Value:'null'}", 1)]
        [InlineData("{Encode:'S003V',State:1,Value:'not null'}", 8)]
        [InlineData("{Encode:'S003V',State:2,Value:'alpha'}", 2)]
        [InlineData("{Encode:'S001N',State:3,Value:150}", 3)]
        [InlineData("{Encode:'S001N',State:4,Value:150}", 4)]
        [InlineData("{Encode:'S001N',State:5,Value:90}", 2)]
        [InlineData("{Encode:'S001N',State:6,Value:90}", 3)]
        [InlineData("{Encode:'F90001V',State:7,Value:'000002,600000'}", 5)]
        [InlineData("{Encode:'F90001V',State:8,Value:['000001','000002']}", 5)]
        [InlineData("{Encode:'F90001V',State:8,Value:\"'000001', '000002'\"}", 5)]
        [InlineData("{Encode:'F90001V',State:8,Value:[]}", 0)]
        [InlineData("{Encode:'F91996D',State:1,Value:'2023-12-31'}", 4)]
        public async Task EachWhereOperatorFiltersRows(string where, int expected)
        {
            // Psize 100 exceeds the nine rows, so Count must equal Total.
            var res = await Page("{List:['F90001V','S001N'], Where:[" + where + "], Current:0, Psize:100}");

            Assert.Equal(expected, res.Total);
            Assert.Equal(expected, res.Count);
        }

        [Fact]
        public async Task WhereOrAndWhereOrArrayAndCombineConditions()
        {
            // The expected 90, 160 and 210 are the row with revenue 210 plus the two rows with a
            // negative profit, since either condition alone lets a row through.
            var or = await Page("{List:['S001N'], WhereOr:[{Encode:'S001N',State:3,Value:200},{Encode:'S002N',State:5,Value:0}], Current:0, Psize:100}");
            Assert.Equal(new object[] { 90.0, 160.0, 210.0 }, or.Records.Select(r => r["S001N"]).OrderBy(v => v));

            var orArrayAnd = await Page(@"{List:['S001N'], Where:[{Encode:'F90001V',State:1,Value:'000002'}],
                WhereOrArrayAnd:[[{Encode:'F90001V',State:1,Value:'600000'}],[{Encode:'F91996D',State:1,Value:'2024-12-31'},{Encode:'S001N',State:1,Value:1}]],
                Current:0, Psize:100}");
            // The expected rows are the single 000002 row (50) and the two 2024 rows of 600000
            // (210 and 160); the 2023 rows of 600000 are left out.
            Assert.Equal(new object[] { 50.0, 160.0, 210.0 }, orArrayAnd.Records.Select(r => r["S001N"]).OrderBy(v => v));
            Assert.Equal(3, orArrayAnd.Total);

            // Conditions on a code with no field are dropped: the OR list then starts at the next one, a group of
            // them is left out, and groups with no clause before them filter on their own.
            var dropped = await Page("{List:['S001N'], WhereOr:[{Encode:'X999V',State:1,Value:1},{Encode:'S001N',State:3,Value:150}], Current:0, Psize:100}");
            // Three is what the S001N condition gives alone, the same count as the State 3 case at
            // 150 in EachWhereOperatorFiltersRows.
            Assert.Equal(3, dropped.Total);
            var groupsAlone = await Page(@"{List:['S001N'], WhereOrArrayAnd:[[{Encode:'X999V',State:1,Value:1}],[{Encode:'F90001V',State:1,Value:'600000'}]],
                Current:0, Psize:100}");
            // The four values are every 600000 row.
            Assert.Equal(new object[] { 150.0, 160.0, 200.0, 210.0 }, groupsAlone.Records.Select(r => r["S001N"]).OrderBy(v => v));
        }

        [Fact]
        public async Task SortOnTwoCodesAndGroupBy()
        {
            var sorted = await Page("{List:['F90001V','S001N'], Sort:[{Encode:'F90001V',State:2},{Encode:'S001N',State:1}], Current:0, Psize:5}");
            // Codes run in descending order, so 600000 comes first with revenues ascending 150,
            // 160, 200 and 210. The fifth row is 000002's 50, and 000001 falls beyond Psize 5.
            Assert.Equal(new object[] { 150.0, 160.0, 200.0, 210.0, 50.0 }, sorted.Records.Select(r => r["S001N"]));

            var grouped = await Page("{List:['F90001V'], GPBField:['F90001V'], Sort:[{Encode:'F90001V',State:1}], Current:0, Psize:10}");
            // Grouping on the code leaves one row per distinct code, and Total counts those three
            // groups, not the nine rows.
            Assert.Equal(new object[] { "000001", "000002", "600000" }, grouped.Records.Select(r => r["F90001V"]));
            Assert.Equal(3, grouped.Total);
        }

        [Fact]
        public async Task GroupByOnJoinedTablesNamesTheTableOfTheColumn()
        {
            // S005V lives on extra, so extra is joined. report_date then exists in both tables,
            // and the grouped date column would be ambiguous unless it is tied to one table.
            var res = await Page(@"{List:['F91996D','S005V'], Where:[{Encode:'F90001V',State:1,Value:'000001'}], GPBField:['F91996D'],
                Sort:[{Encode:'F91996D',State:1}], DataTableWay:0, Current:0, Psize:10}");

            // 000001 has report rows for two dates, so there are two groups.
            Assert.Equal(2, res.Total);
            Assert.Equal(new object[] { new DateTime(2023, 12, 31), new DateTime(2024, 12, 31) }, res.Records.Select(r => r["F91996D"]));
        }

        [Theory]
        [InlineData(0, 6)]
        [InlineData(1, 9)]
        [InlineData(2, 7)]
        public async Task RelatedTableIsJoinedTheChosenWay(int way, int expected)
        {
            // Six report rows have a matching extra row by code and date. Way 1 keeps all nine
            // report rows, and way 2 gives those six plus the extra row for 688001, which no
            // report row matches.
            var res = await Page("{List:['F90001V','F91996D','S004N'], DataTableWay:" + way + ", Current:0, Psize:100}");
            Assert.Equal(expected, res.Total);
            Assert.Equal(expected, res.Count);

            var filtered = await Page("{List:['S001N','S005V'], Where:[{Encode:'S005V',State:1,Value:'深圳'},{Encode:'F90001V',State:1,Value:'000001'}], DataTableWay:" + way + ", Current:0, Psize:100}");
            // The four 000001 report rows all match an extra row with the filtered city, so every
            // way returns the same four.
            Assert.Equal(4, filtered.Total);
            Assert.All(filtered.Records, r => Assert.Equal("深圳", r["S005V"]));
        }

        [Fact]
        public async Task MainTableFollowsPriorityProviderAndUseLevel()
        {
            // F90001V's code belongs to provider 1, which owns report, so report is the main table
            // and all nine rows come back.
            Assert.Equal(9, (await Page("{List:['F90001V'], Current:0, Psize:100}")).Total);
            // S006V's code has no provider, so the use level decides. Extra's field at level 2
            // wins over report's at level 1, which gives extra's four rows, including 688001, a
            // code report lacks.
            var byLevel = await Page("{List:['S006V'], Current:0, Psize:100}");
            Assert.Equal(4, byLevel.Total);
            Assert.Contains(byLevel.Records, r => (string)r["S006V"] == "688001");

            // X999V matches no code and is dropped from the record instead of failing the query.
            var unknown = await Page("{List:['F90001V','X999V'], Where:[{Encode:'F90001V',State:1,Value:'000002'}], Current:0, Psize:100}");
            Assert.Equal("F90001V", Assert.Single(Assert.Single(unknown.Records).Keys));

            // S007N's code belongs to provider 3, which owns no table, so its one field on report
            // is not used and the query throws.
            var noField = await Assert.ThrowsAsync<Exception>(() => Page("{List:['S007N'], Current:0, Psize:1}"));
            Assert.Contains("未找到编码对应数据源的字段", noField.Message);
            var empty = await Assert.ThrowsAsync<Exception>(() => Page("{List:[], Current:0, Psize:1}"));
            Assert.Contains("字段列表【List】为空", empty.Message);
        }

        [Fact]
        public void ExtractFieldReturnsEveryJoinFieldOfTheKnownCodes()
        {
            using var context = host.NewContext();
            // X999V has no fields, so only the two fields of F90001V and the one of S004N come
            // back, each loaded with its table and database.
            var fields = WdEncodeConditionResolver.ExtractField(new[] { "F90001V", "S004N", "X999V" }, context);

            Assert.Equal(new[] { "code", "employees", "stock_code" }, fields.Select(f => f.FieldName).OrderBy(n => n));
            Assert.All(fields, f => Assert.Equal(host.DataDb, f.JoinTable.JoinDb.Name));
        }

        /// <summary>
        /// Condition a takes the larger revenue of the two 000001 rows with that merge_type, 100
        /// and 120, with Psize 1. Condition b is the 5000 employees of 600000's only extra row.
        /// Each call builds fresh conditions, so every query below starts from its own analysed
        /// list.
        /// </summary>
        private static async Task<List<WdEncodeConditionAnalysisField>> TwoConditions() => await new Dictionary<string, WdEncodeQueryCondition>
        {
            ["a"] = Condition(@"{List:['S001N'], Where:[{Encode:'F90001V',State:1,Value:'000001'},{Encode:'F91997V',State:1,Value:'合并报表'}],
                Sort:[{Encode:'S001N',State:2}], Current:0, Psize:1}"),
            ["b"] = Condition("{List:['S004N'], Where:[{Encode:'F90001V',State:1,Value:'600000'}], Current:0, Psize:1}"),
        }.AnalysisFields();

        [Fact]
        public async Task SeveralEncodeQueriesRunInOneRoundTrip()
        {
            var dynamicQuery = EtlScopeServerProvider.ServiceProvider.GetRequiredService<WdDynamicQuery>();

            var values = dynamicQuery.MultipleEncodeQuery(await TwoConditions());
            // The value dictionary holds doubles, while the data sets below keep the column types:
            // decimal for revenue and int for employees.
            Assert.Equal(120.0, values["a"]);
            Assert.Equal(5000.0, values["b"]);

            var dataSet = dynamicQuery.MultipleEncodeQueryDataSet(await TwoConditions());
            Assert.Equal(120m, dataSet.Tables["a"].Rows[0]["S001N"]);
            Assert.Equal(5000, dataSet.Tables["b"].Rows[0]["S004N"]);

            var dynamicSet = dynamicQuery.DynamicMultipleEncodeQueryDataSet(await TwoConditions());
            // This variant names each table's single column after the dictionary key instead of
            // after the code.
            Assert.Equal(120m, dynamicSet.Tables["a"].Rows[0]["a"]);
            Assert.Equal(5000, dynamicSet.Tables["b"].Rows[0]["b"]);

            // The SQL strings are keyed by ComputeParamName, which the asserts expect to be the
            // keys "a" and "b" given above; each string then runs alone through SqlHelper.
            var sqls = dynamicQuery.EncodeSqlResolver.ResolverQuerySqlWithDictionary(
                (await TwoConditions()).ToDictionary(c => c.ComputeParamName, c => (IConditionAnalysisField)c));
            Assert.Equal(120m, dynamicQuery.SqlHelper.SelectDataTable(sqls["a"]).Rows[0]["S001N"]);
            Assert.Equal(5000, dynamicQuery.SqlHelper.SelectDataTable(sqls["b"]).Rows[0]["S004N"]);
        }
    }
}

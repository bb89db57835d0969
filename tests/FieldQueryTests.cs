/*
 * Runs field-based queries, where conditions name a table and its columns directly instead of
 * codes, against the sales table in SalesHost's data database. One test checks table lookup and
 * paging, and theories cover each where state, aggregate function and date format. The rest check
 * WhereOr, WhereOrArrayAnd, a null first aggregate, and aggregates without grouping.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using Xunit;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Tests
{
    [Collection("db")]
    public class FieldQueryTests : IClassFixture<SalesHost>
    {
        /// <summary>
        /// Only points the static provider at this host; the tests need nothing else from it.
        /// </summary>
        public FieldQueryTests(SalesHost host) => host.Use();

        /// <summary>
        /// The lowercased data database name goes with every condition, so the table is looked up
        /// in that database.
        /// </summary>
        private static Task<WdQueryRes> Query(string json) =>
            JsonConvert.DeserializeObject<WdFieldQueryCondition>(json).QueryPagingData(SalesHost.DataDb.ToLower());

        [Fact]
        public async Task QueryPagingDataFindsTheTableByNameAndReturnsAPage()
        {
            // 'SALES' and 'Region' are written in another case than the returned keys amount and
            // region, so lookup ignores case.
            var res = await Query(@"{CollectionName:'SALES', FilterField:['Region','amount'], Where:[{FieldName:'qty',State:4,Value:10}],
                Sort:[{FieldName:'region',State:1},{FieldName:'amount',State:2}], Current:0, Psize:2}");

            Assert.Equal(3, res.Total);
            // Three rows match in all, and Psize 2 returns the first two in region-then-amount
            // order.
            Assert.Equal(2, res.Count);
            Assert.Equal(new[] { "amount", "region" }, res.Records[0].Keys.OrderBy(k => k));
            Assert.Equal(new object[] { 200.0, 100.5 }, res.Records.Select(r => r["amount"]));

            var missing = await Assert.ThrowsAsync<Exception>(() => Query("{CollectionName:'nothing', Current:0, Psize:1}"));
            // An unknown CollectionName throws a plain Exception with exactly this message.
            Assert.Equal("未找到数据表！", missing.Message);
        }

        /// <summary>
        /// Field names may carry the table prefix, as in 'sales.qty'. The null, 'null' and 'not
        /// null' values, and both the array and quoted-string forms of State 8, are accepted here
        /// as well.
        /// </summary>
        [Theory]
        [InlineData("{FieldName:'region',State:1,Value:'north'}", 2)]
        [InlineData("{FieldName:'note',State:1,Value:null}", 2)]
        [InlineData("{FieldName:'note',State:1,Value:'null'}", 2)]
        [InlineData("{FieldName:'note',State:1,Value:'not null'}", 3)]
        [InlineData("{FieldName:'note',State:2,Value:'r'}", 2)]
        [InlineData("{FieldName:'amount',State:3,Value:100.5}", 2)]
        [InlineData("{FieldName:'amount',State:4,Value:100.5}", 3)]
        [InlineData("{FieldName:'sales.qty',State:5,Value:10}", 2)]
        [InlineData("{FieldName:'qty',State:6,Value:10}", 3)]
        [InlineData("{FieldName:'region',State:7,Value:'east,south'}", 3)]
        [InlineData("{FieldName:'product',State:8,Value:['pear','plum']}", 2)]
        [InlineData("{FieldName:'region',State:8,Value:\"'north', 'east'\"}", 3)]
        [InlineData("{FieldName:'product',State:8,Value:[]}", 0)]
        public async Task EachWhereOperatorFiltersRows(string where, int expected)
        {
            var res = await Query("{CollectionName:'sales', Where:[" + where + "], Current:0, Psize:100}");
            Assert.Equal(expected, res.Total);
            Assert.Equal(expected, res.Count);
        }

        [Fact]
        public async Task WhereOrAndWhereOrArrayAndGroupTheirConditions()
        {
            var or = await Query("{CollectionName:'sales', Where:[{FieldName:'product',State:1,Value:'apple'}], WhereOr:[{FieldName:'region',State:1,Value:'east'},{FieldName:'qty',State:3,Value:12}], Current:0, Psize:100}");
            Assert.Equal(2, or.Total);

            var orArrayAnd = await Query(@"{CollectionName:'sales', WhereOrArrayAnd:[[{FieldName:'region',State:1,Value:'north'},{FieldName:'region',State:1,Value:'south'}],
                [{FieldName:'product',State:1,Value:'pear'}]], Current:0, Psize:100}");
            Assert.Equal(2, orArrayAnd.Total);
        }

        [Theory]
        [InlineData(1, 200.0, 20.0)]
        [InlineData(2, 100.5, 10.0)]
        [InlineData(3, 150.25, 15.0)]
        [InlineData(4, 300.5, 30.0)]
        [InlineData(5, 2L, 2L)]
        public async Task AggregatedFieldsComputeEachFunctionPerGroup(int function, object amount, object qty)
        {
            // Braces are doubled because the JSON sits in an interpolated string. Aggregated
            // fields come back with a G prefix, so the sort names 'Gregion', and the sales.region
            // entry without a State supplies the Gregion key.
            var res = await Query($@"{{CollectionName:'sales', AGGField:[{{FieldName:'sales.amount',State:{function}}},{{FieldName:'sales.qty',State:{function}}},
                {{FieldName:'sales.region'}}], GPBField:['sales.region'], Sort:[{{FieldName:'Gregion',State:1}}], Current:0, Psize:100}}");

            Assert.Equal(3, res.Total);
            var north = res.Records.Single(r => (string)r["Gregion"] == "north");
            Assert.Equal(amount, north["Gamount"]);
            // Function 5 gives the long 2 for both columns, while functions 1 to 4 give doubles.
            Assert.Equal(qty, north["Gqty"]);
        }

        [Fact]
        public async Task TotalCountsTheGroupsWhoseFirstAggregateIsNull()
        {
            // note is the first aggregate, and Total must still equal the three region groups
            // returned.
            var res = await Query("{CollectionName:'sales', AGGField:[{FieldName:'sales.note',State:1},{FieldName:'sales.region'}], GPBField:['sales.region'], Current:0, Psize:100}");

            Assert.Equal(3, res.Count);
            Assert.Equal(3, res.Total);
        }

        [Theory]
        [InlineData(1, "24-01-15", 5)]
        [InlineData(2, "24-01", 3)]
        [InlineData(3, "24", 2)]
        [InlineData(4, "2024-01-15", 5)]
        [InlineData(5, "2024-01", 3)]
        [InlineData(6, "2024", 2)]
        public async Task AggregatedDatesAreFormattedAndGrouped(int format, string first, int groups)
        {
            // ValState picks the format. Cases 1 to 3 give two-digit years and 4 to 6 four-digit
            // ones, down to day, month or year. Grouping on the formatted Gsold_on merges dates
            // that share it, so the expected groups fall from 5 to 3 to 2.
            var res = await Query($"{{CollectionName:'sales', AGGField:[{{FieldName:'sales.sold_on',ValState:{format}}}], GPBField:['Gsold_on'], Sort:[{{FieldName:'Gsold_on',State:1}}], Current:0, Psize:100}}");

            Assert.Equal(groups, res.Total);
            Assert.Equal(first, res.Records[0]["Gsold_on"]);
        }

        [Fact]
        public async Task AggregatedFieldsAloneGiveOneRow()
        {
            // Without GPBField the aggregates cover the whole table in one row. 580.5 is the
            // function 4 value over all rows, and sold_on with ValState 6 comes back as the year
            // alone.
            var res = await Query("{CollectionName:'sales', AGGField:[{FieldName:'sales.amount',State:4},{FieldName:'sales.sold_on',State:1,ValState:6}], Current:0, Psize:100}");

            Assert.Equal(1, res.Total);
            Assert.Equal(580.5, Assert.Single(res.Records)["Gamount"]);
            Assert.Equal("2025", res.Records[0]["Gsold_on"]);
        }
    }
}

/*
 * Runs WdTableQueryCondition queries against the sales fixture and checks paging, joins, where
 * operators, aggregation and sorting. Conditions are written as JSON with {name} placeholders,
 * which Condition replaces with the numeric field and table ids the fixture recorded. Result
 * records are keyed by field id as text, which is why the assertions look values up through Id.
 * Numeric columns come back as doubles even where the database column is an INT or a DECIMAL.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension.Table;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using Xunit;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Tests
{
    [Collection("db")]
    public class TableQueryTests : IClassFixture<SalesHost>
    {
        private readonly SalesHost host;

        public TableQueryTests(SalesHost host)
        {
            this.host = host;
            host.Use();
        }

        /// <summary>Field names written as {name} in the JSON become their field ids.</summary>
        private WdTableQueryCondition Condition(string json)
        {
            // Field placeholders are replaced before the table placeholders; {sales.ID} never
            // matches {sales}, because the closing brace differs.
            foreach (var field in host.FieldIds)
            {
                json = json.Replace("{" + field.Key + "}", field.Value.ToString());
            }
            return JsonConvert.DeserializeObject<WdTableQueryCondition>(json.Replace("{sales}", host.SalesId.ToString()).Replace("{target}", host.TargetId.ToString()));
        }

        private string Id(string field) => host.FieldIds[field].ToString();

        [Fact]
        public async Task QueryPagingDataAndQueryDataReturnTheChosenFields()
        {
            // State 4 on qty keeps rows with qty ≥ 10, which is three of the five. Sorting by
            // region ascending and then amount descending gives north 200, north 100.5 and south
            // 150. Current 1 with Psize 2 is the second page, so paging starts at 0.
            const string json = "{TableId:{sales}, Fields:[{region},{amount}], Where:[{FieldId:{qty},State:4,Value:10}], Sort:[{FieldId:{region},State:1},{FieldId:{amount},State:2}], Current:1, Psize:2}";

            var res = await Condition(json).QueryPagingData();
            Assert.Equal(3, res.Total);
            Assert.Equal(2, res.Count);
            // Each record holds only the two chosen fields.
            Assert.Equal(new[] { Id("amount"), Id("region") }.OrderBy(k => k), res.Records[0].Keys.OrderBy(k => k));
            Assert.Equal(new object[] { 100.5, 150.0 }, res.Records.Select(r => r[Id("amount")]));

            var rows = await Condition(json).QueryData();
            Assert.Equal(new object[] { "north", "south" }, rows.Select(r => r[Id("region")]));
        }

        /// <summary>
        /// JoinOption 0 keeps all five sales rows, 1 keeps all three target rows, and 2 keeps only
        /// the two rows matching on both region and product.
        /// </summary>
        [Theory]
        [InlineData(0, 5)]
        [InlineData(1, 3)]
        [InlineData(2, 2)]
        public async Task JoinsMatchOnEveryOnWithPair(int option, int expected)
        {
            var res = await Condition(@"{TableId:{sales}, Fields:[{region},{qty}], Joins:[{JoinOption:" + option + @", TableId:{target}, Fields:[{target_qty}],
                OnWith:[{Left:{region},Right:{region_code}},{Left:{product},Right:{product_code}}]}], Current:0, Psize:100}").QueryPagingData();

            Assert.Equal(expected, res.Total);
            Assert.Equal(expected, res.Count);
            // Whichever join is used, the target_qty of 12 appears only on the north/apple sale
            // with qty 10.
            Assert.Contains(res.Records, r => r[Id("target_qty")] is 12.0 && r[Id("qty")] is 10.0);
            Assert.DoesNotContain(res.Records, r => r[Id("target_qty")] is 12.0 && !(r[Id("qty")] is 10.0));
        }

        [Theory]
        [InlineData("{FieldId:{region},State:1,Value:'north'}", 2)]
        [InlineData("{FieldId:{note},State:1,Value:null}", 2)]
        [InlineData("{FieldId:{note},State:1,Value:'null'}", 2)]
        [InlineData("{FieldId:{note},State:1,Value:'not null'}", 3)]
        [InlineData("{FieldId:{note},State:2,Value:'r'}", 2)]
        [InlineData("{FieldId:{amount},State:3,Value:100.5}", 2)]
        [InlineData("{FieldId:{amount},State:4,Value:100.5}", 3)]
        [InlineData("{FieldId:{qty},State:5,Value:10}", 2)]
        [InlineData("{FieldId:{qty},State:6,Value:10}", 3)]
        [InlineData("{FieldId:{region},State:7,Value:'east,south'}", 3)]
        [InlineData("{FieldId:{product},State:8,Value:['pear','plum']}", 2)]
        [InlineData("{FieldId:{region},State:8,Value:\"'north', 'east'\"}", 3)]
        public async Task EachWhereOperatorFiltersRows(string where, int expected)
        {
            var res = await Condition("{TableId:{sales}, Where:[" + where + "], Current:0, Psize:100}").QueryPagingData();
            Assert.Equal(expected, res.Total);
        }

        [Fact]
        public async Task AggregationGroupsByTheChosenFields()
        {
            // Grouped by region, the expected pairs fit State 4 as a sum and State 1 as a maximum:
            // north gives 100.5 + 200 = 300.5 and max(10, 20) = 20. Results are keyed by G plus
            // the column name.
            var res = await Condition(@"{TableId:{sales}, Aggregation:[{FieldId:{amount},State:4},{FieldId:{qty},State:1}], AggregationBy:[{region}], Current:0, Psize:100}").QueryPagingData();

            Assert.Equal(3, res.Total);
            var values = res.Records.Select(r => ((double)r["Gamount"], (double)r["Gqty"])).ToList();
            Assert.Contains((300.5, 20.0), values);
            Assert.Contains((200.0, 15.0), values);
            Assert.Contains((80.0, 8.0), values);
        }

        [Fact]
        public async Task TotalsOfJoinedAggregatesCountEveryGroup()
        {
            // A left join on region and product, grouped by region, still gives one group for each
            // of the three sales regions, and Total must count groups rather than joined rows.
            var left = await Condition(@"{TableId:{sales}, Joins:[{JoinOption:0, TableId:{target}, OnWith:[{Left:{region},Right:{region_code}},{Left:{product},Right:{product_code}}]}],
                Aggregation:[{FieldId:{target_qty},State:1},{FieldId:{region}}], AggregationBy:[{region}], Current:0, Psize:100}").QueryPagingData();
            Assert.Equal(3, left.Count);
            Assert.Equal(3, left.Total);

            // A right join on region alone, grouped by target ID, gives one group per target,
            // including west, which has no sale.
            var right = await Condition(@"{TableId:{sales}, Joins:[{JoinOption:1, TableId:{target}, OnWith:[{Left:{region},Right:{region_code}}]}],
                Aggregation:[{FieldId:{target.ID}},{FieldId:{sales.ID},State:5}], AggregationBy:[{target.ID}], Current:0, Psize:100}").QueryPagingData();
            Assert.Equal(3, right.Count);
            Assert.Equal(3, right.Total);
        }

        [Fact]
        public async Task SortOnJoinedTablesNamesTheTableOfTheField()
        {
            // Each region has at most one target, so the left join keeps exactly five rows.
            // Sorting sales.ID descending lists them from the last inserted sale to the first.
            var res = await Condition(@"{TableId:{sales}, Fields:[{qty}], Joins:[{JoinOption:0, TableId:{target}, OnWith:[{Left:{region},Right:{region_code}}]}],
                Sort:[{FieldId:{sales.ID},State:2}], Current:0, Psize:100}").QueryPagingData();

            Assert.Equal(new object[] { 8.0, 5.0, 15.0, 20.0, 10.0 }, res.Records.Select(r => r[Id("qty")]));
        }
    }
}

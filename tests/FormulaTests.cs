/*
 * Defines formula codes whose Algorithm is a list of operand objects, and checks that queries over
 * the encode data compute them for each stock, report date and merge type. FormulaHost seeds these
 * codes on top of the data EncodeHost provides, and each FormulaTests instance calls Use on that
 * shared fixture before running. The tests go through the query entry points QueryPagingData,
 * QueryData and QuerySingleData, and they also call the formula steps directly.
 * ResolveConditionFormula turns operands into formula text and parameter pairs,
 * FillFormulaParamValueCompute fills and evaluates them for one combination, ResloveFormulaFields
 * and MergeFillFormulaParamValue build per-operand queries, and ComputeFormula evaluates an
 * expression against named values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Algorithm;
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.Algorithm;
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.WdIndexEnums;
using Xunit;
using static PRIRONOR.PACKAGE.ETLEFENTITY.Tests.EncodeHost;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Tests
{
    /// <summary>
    /// The encode data plus formula codes (CurrentStatus 0) whose Algorithm holds operands over S001N (revenue) and S002N (profit).
    /// F90001V, F91996D and F91997V are stored with no Algorithm, as plain codes are.
    /// </summary>
    public class FormulaHost : EncodeHost
    {
        public const string Revenue = "{OperandType:0,List:['S001N'],Where:[]}";
        public const string Profit = "{OperandType:0,List:['S002N'],Where:[]}";

        public FormulaHost() : base("etl_test_formula")
        {
            using var context = NewContext();
            // Local helper that queues one formula code; the algorithm JSON is parsed into a
            // JArray whose items must all be objects, since Cast<JObject> throws on any other
            // token. Nothing is written until SaveChanges at the end.
            void Formula(string code, string algorithm) => context.Encode.Add(new EtlEncode
            {
                Code = code,
                Name = code,
                CurrentStatus = 0,
                Algorithm = JArray.Parse(algorithm).Cast<JObject>().ToList(),
            });
            // The date operand followed by '.Month' contributes 6, so C001N works out to revenue
            // times 2 plus 6 minus profit.
            Formula("C001N", $"[{Revenue},{{OperandType:1,Value:'*'}},{{OperandType:2,Value:2}},{{OperandType:1,Value:'+'}},{{OperandType:1,Value:'('}}," +
                $"{{OperandType:3,Value:'2024-06-30'}},{{OperandType:1,Value:'.Month'}},{{OperandType:1,Value:')'}},{{OperandType:1,Value:'-'}},{Profit}]");
            // Action 0 takes the value to round as its first argument list and the number of
            // places as its second, here revenue divided by 3 kept to 2 places.
            Formula("C002N", $"[{{OperandType:4,Action:0,Args:[[{Revenue},{{OperandType:1,Value:'/'}},{{OperandType:2,Value:3}}],[{{OperandType:1,Value:'2'}}]]}}]");
            Formula("C003N", $"[{{OperandType:4,Action:1,Args:[[{Profit}]]}}]");
            Formula("C004N", $"[{{OperandType:4,Action:3,Args:[[{Revenue}],[{Profit}]]}}]");
            Formula("C005N", $"[{{OperandType:4,Action:4,Args:[[{Revenue}],[{Profit}]]}}]");
            Formula("C006N", $"[{{OperandType:4,Action:5,Args:[[{Revenue}],[{Profit}]]}}]");
            Formula("C007N", $"[{{OperandType:4,Action:6,Args:[[{Revenue}],[{Profit}]]}}]");
            Formula("C008N", $"[{{OperandType:4,Action:8,Args:[[{Revenue}]]}}]");
            // Action 0 with only one argument list, which is short of the two it needs;
            // ActionWithWrongArgumentsThrows relies on this.
            Formula("C009N", $"[{{OperandType:4,Action:0,Args:[[{Revenue}]]}}]");
            context.SaveChanges();
        }
    }

    /// <summary>
    /// Tests in the xUnit collection "db" never run in parallel with each other, so the fixtures
    /// that share the database server do not interfere.
    /// </summary>
    [Collection("db")]
    public class FormulaTests : IClassFixture<FormulaHost>
    {
        /// <summary>
        /// Two stocks, two report dates and two merge types give 2 × 2 × 2 = 8 combinations. State
        /// 8 takes either a JSON array or one comma-separated string. F90002V is listed without
        /// being filtered on.
        /// </summary>
        private const string EightRows = @"{List:['F90001V','F90002V','F91996D','F91997V','C001N'], Where:[{Encode:'F90001V',State:8,Value:['000001','600000']},
            {Encode:'F91996D',State:8,Value:['2023-12-31','2024-12-31']},{Encode:'F91997V',State:8,Value:'合并报表,母公司报表'}], Current:0, Psize:100}";

        public FormulaTests(FormulaHost host) => host.Use();

        [Fact]
        public async Task FormulaCodeIsComputedForEveryStockDateAndMergeType()
        {
            var res = await Condition(EightRows).QueryPagingData();

            Assert.Equal(8, res.Total);
            var row = res.Records.Single(r => (string)r["F90001V"] == "600000" && (string)r["F91996D"] == "2024-12-31" && (string)r["F91997V"] == "母公司报表");
            Assert.Equal("浦发银行", row["F90002V"]);
            // Traced for 600000, 2024-12-31, parent statements: a revenue of 160 gives 160 × 2 + 6
            // − (−16) = 342, so the profit for that row is −16.
            Assert.Equal(160 * 2 + 6 + 16.0, row["C001N"]);
            // Rows come out with the stock varying slowest and the merge type fastest; the last
            // value, 342, is the row checked above.
            Assert.Equal(new[] { 196.0, 158.0, 234.0, 195.0, 386.0, 291.0, 405.0, 342.0 }, res.Records.Select(r => (double)r["C001N"]));
        }

        [Fact]
        public async Task QueryDataAndQuerySingleDataComputeTheSameValues()
        {
            var rows = await Condition(EightRows).QueryData();
            Assert.Equal(8, rows.Count);

            // QuerySingleData returns only the first of the eight combinations, and 196 matches
            // the first C001N value in the paged result.
            var single = Assert.IsType<Dictionary<string, object>>(await Condition(EightRows).QuerySingleData());
            Assert.Equal(196.0, single["C001N"]);
        }

        [Fact]
        public async Task ActionsComputeTheirFunctions()
        {
            var row = Assert.Single(await Condition(@"{List:['C002N','C003N','C004N','C005N','C006N','C007N','C008N','S001N'],
                Where:[{Encode:'F90001V',State:1,Value:'000001'},{Encode:'F91996D',State:1,Value:'2024-12-31'},{Encode:'F91997V',State:1,Value:'母公司报表'}],
                Current:0, Psize:10}").QueryData());

            // The expected values fit a revenue of 90 and a profit of −9 for this row: 90 / 3 =
            // 30, 9 is the absolute profit, 40.5 the mean, 81 the sum, 90 the larger and −9 the
            // smaller.
            Assert.Equal(30.0, row["C002N"]);
            Assert.Equal(9.0, row["C003N"]);
            Assert.Equal(40.5, row["C004N"]);
            Assert.Equal(81.0, row["C005N"]);
            Assert.Equal(90.0, row["C006N"]);
            Assert.Equal(-9.0, row["C007N"]);
            Assert.Equal(90.0, row["C008N"]);
            // The plain revenue code yields null when it is listed beside formula codes in this
            // single-row query.
            Assert.Null(row["S001N"]);
        }

        [Fact]
        public async Task CombinationWithNoRowGivesNull()
        {
            var rows = await Condition(@"{List:['F90001V','F91996D','F91997V','C008N'], Where:[{Encode:'F90001V',State:8,Value:['000001','000002']},
                {Encode:'F91996D',State:8,Value:['2023-12-31','2024-12-31']},{Encode:'F91997V',State:8,Value:'合并报表,母公司报表'}], Current:0, Psize:100}").QueryData();

            // Stock 000002 has rows for only one of its four combinations, so the query still
            // returns all eight combinations but gives null where no source row exists.
            Assert.Equal(new object[] { 100.0, 80.0, 120.0, 90.0, null, null, 50.0, null }, rows.Select(r => r["C008N"]));
        }

        [Fact]
        public async Task FillFormulaParamValueComputeTakesTheDateAndKeepPlacesACount()
        {
            Task<double> Fill(string algorithm, string mergeType) => WdEncodeAnalysisConditionExtension.ResolveConditionFormula(JArray.Parse(algorithm).Cast<JObject>().ToList())
                .FillFormulaParamValueCompute("000001", mergeType, new DateTime(2024, 12, 31));

            // 000001 consolidated at 2024-12-31 has a revenue of 120, which plus 0.5 gives 120.5.
            Assert.Equal(120.5, await Fill($"[{FormulaHost.Revenue},{{OperandType:1,Value:'+'}},{{OperandType:2,Value:0.5}}]", "合并报表"));
            // For the parent statements, 90 / 7 = 12.857…, which rounds to 12.9 with 1 place.
            Assert.Equal(12.9, await Fill($"[{{OperandType:4,Action:0,Args:[[{FormulaHost.Revenue},{{OperandType:1,Value:'/'}},{{OperandType:2,Value:7}}],[{{OperandType:2,Value:1}}]]}}]", "母公司报表"));
        }

        [Fact]
        public void OperandsMadeFromValuesComputeAndDateTimeFormatFormats()
        {
            // Resolves the operands without any filling and evaluates the result straight away,
            // which works only for operands that hold literal values.
            T Compute<T>(params BaseOperand[] operands)
            {
                var formula = WdEncodeAnalysisConditionExtension.ResolveConditionFormula(operands.Select(JObject.FromObject).ToList());
                return WdEncodeAnalysisConditionExtension.ComputeFormula<T>(formula.Formula, formula.Pairs);
            }

            Assert.Equal(5.0, Compute<double>((NumberOperand)2.5, (StringOperand)"*", (NumberOperand)2));
            // The format argument carries its own double quotes because it is placed into the
            // formula text as a string literal.
            Assert.Equal("2024-12", Compute<string>(new ActionOperand
            {
                OperandType = AlgorithmOperandType.Action,
                Action = IndexAction.DateTimeFormat,
                Args = new List<List<JObject>> { new() { JObject.FromObject((DateTimeOperand)new DateTime(2024, 12, 31)) }, new() { JObject.FromObject((StringOperand)"\"yyyy-MM\"") } },
            }));
        }

        [Fact]
        public async Task ActionWithWrongArgumentsThrows()
        {
            // The failure appears as a plain Exception only when the query evaluates C009N.
            var error = await Assert.ThrowsAsync<Exception>(() => Condition(@"{List:['C009N'], Where:[{Encode:'F90001V',State:1,Value:'000001'}], Current:0, Psize:1}").QueryData());
            Assert.Contains("函数参数不正确", error.Message);
        }

        [Fact]
        public async Task FormulaPartsResolveFillAndCompute()
        {
            // The operand pins F91996D to 2000-12-31 and adds an Eval entry. The test below
            // expects 101, which is a revenue of 100 plus 1 for the 2023-12-31 fill date.
            var withDate = "{OperandType:0,List:['S001N'],Where:[{Encode:'F91996D',State:1,Value:'2000-12-31',Eval:[{EvalOption:1,Value:0}]}]}";
            var algorithm = JArray.Parse($"[{withDate},{{OperandType:1,Value:'+'}},{{OperandType:2,Value:1}}]").Cast<JObject>().ToList();

            var formula = WdEncodeAnalysisConditionExtension.ResolveConditionFormula(algorithm);
            Assert.Equal(101.0, await formula.FillFormulaParamValueCompute("000001", "合并报表", new DateTime(2023, 12, 31)));

            var fields = await WdEncodeAnalysisConditionExtension.ResolveConditionFormula(algorithm).ResloveFormulaFields();
            var field = Assert.Single(fields);
            Assert.Equal("report", field.MainTable.TableName);
            // Merges one stock, both merge types and one date into the field's condition. The
            // lines below show this sets Psize to 999999 and adds date, merge-type and stock
            // filters in that order, with the merge types as an in-list.
            fields.MergeFillFormulaParamValue(new List<string> { "600000" }, new List<string> { "合并报表", "母公司报表" }, new List<DateTime> { new DateTime(2024, 12, 31) });
            Assert.Equal(999999, field.Condition.Psize);
            Assert.Equal(new[] { "F91996D", "F91997V", "F90001V" }, field.Condition.Where.Select(w => w.Encode));
            Assert.Equal(WdWhereOptions.WhereOption8InConstant, field.Condition.Where[1].State);
            var rows = EtlScopeServerProvider.ServiceProvider.GetRequiredService<WdDynamicQuery>().DynamicMultipleEncodeQueryDataSet(fields).Tables[0].Rows;
            // One row per merge type, holding revenues of 210 and 160 for 600000 at 2024-12-31,
            // read as decimals because the dataset keeps the database column type.
            Assert.Equal(new object[] { 210m, 160m }, rows.Cast<DataRow>().Select(r => r[field.ComputeParamName]));

            // Math.Abs(−1.5) × 2 + 2 = 5.
            Assert.Equal(5.0, WdEncodeAnalysisConditionExtension.ComputeFormula<double>(new StringBuilder("Math.Abs(a) * 2 + b"),
                new Dictionary<string, object> { ["a"] = -1.5, ["b"] = 2.0 }));
            // 2 × 3 + 1 = 7, through the string extension form of Compute.
            Assert.Equal(7.0, "(d1 * d2) + d3".Compute<double>(new Dictionary<string, object> { ["d1"] = 2.0, ["d2"] = 3.0, ["d3"] = 1.0 }));
        }
    }
}

/*
 * Pins down the condition helpers on WdEncodeQueryCondition and WdQueryWhere: date rules evaluated
 * against given dates, filters added by the Check methods, values read back by the getters, encode
 * lists, old-label rewriting and generated WHERE text. Several cases call an operation both
 * through the CommonQuery extension methods and through the static classes aliased Twin and
 * TwinWhere. One theory runs the generated WHERE text against a real database reached through
 * EtlTestHost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MySqlConnector;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.System;
using Xunit;
using static PRIRONOR.PACKAGE.ETLEFENTITY.Tests.EncodeHost;
using Twin = PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Condition.WdEncodeQueryConditionExtension;
using TwinWhere = PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Condition.WdQueryWhereExtension;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Tests
{
    public class ConditionHelperTests
    {
        [Fact]
        public void CopiesAreDeepAndEvalTurnsDateRulesIntoDates()
        {
            var condition = Condition(@"{List:['S001N'], Where:[{Encode:'F91996D',State:1,Value:'2000-12-31',Eval:[{EvalOption:1,Value:-1}]}],
                WhereOr:[{Encode:'F91996D',State:1,Value:'2021-06-30',Eval:[{EvalOption:3}]}],
                WhereOrArrayAnd:[[{Encode:'F91996D',State:1,Value:'2000-12-31',Eval:[{EvalOption:1,Value:-1},{EvalOption:2,Value:-2}]}]]}");
            var t = new DateTime(2024, 5, 10);

            // With t = 2024-05-10, the year rule -1 on 2000-12-31 gives 2023 and keeps 12-31;
            // EvalOption 3 cuts 2021-06-30 to 2021; the year rule -1 then quarter rule -2 gives
            // 2022-11-30, six months back from May 2023, on the month's last day.
            var evaluated = condition.CopyEvalParamValue(t);
            Assert.Equal("2023-12-31", evaluated.Where[0].Value);
            Assert.Null(evaluated.Where[0].Eval);
            Assert.Equal("2021", evaluated.WhereOr[0].Value);
            Assert.Equal("2022-11-30", evaluated.WhereOrArrayAnd[0][0].Value);
            Assert.Equal("2000-12-31", condition.Where[0].Value);
            // The evaluated copy drops its Eval lists, leaves the source value alone, and has an
            // empty rather than null WhereOr when the source had none.
            Assert.Empty(Condition("{List:['S001N']}").CopyEvalParamValue(t).WhereOr);

            var copy = condition.Copy();
            copy.Where[0].Value = "changed";
            Assert.Equal("2000-12-31", condition.Where[0].Value);

            var quarter = Condition("{Where:[{Encode:'F91996D',State:1,Value:'2000-12-31',Eval:[{EvalOption:2,Value:-1}]}]}");
            // EvalParamValue evaluates in place and returns the same instance; from 2023-05-10 the
            // quarter rule -1 lands on February's last day, with the month unpadded.
            Assert.Same(quarter, quarter.EvalParamValue(new DateTime(2023, 5, 10)));
            Assert.Equal("2023-2-28", quarter.Where[0].Value);

            var where = new WdQueryWhere { Encode = "F91996D", Value = "2000-12-31", Eval = new List<WdEval> { new WdEval { EvalOption = WdEvalOptions.EvalOption1Year, Value = 0 } } };
            // EvalReportDate only returns text and keeps the Eval list: year rule 0 from
            // 2023-03-15 keeps 12-31 and gives 2023-12-31.
            Assert.Equal("2023-12-31", where.EvalReportDate(new DateTime(2023, 3, 15)));
            Assert.NotNull(where.Eval);

            // A Feb 29 that a year rule, or a quarter rule after one, moves into a non-leap year becomes Feb 28.
            foreach (var leap in new[] { "{Where:[{Encode:'F91996D',Value:'2024-02-29',Eval:[{EvalOption:1,Value:-1}]}]}",
                "{Where:[{Encode:'F91996D',Value:'2000-12-31',Eval:[{EvalOption:1,Value:-1},{EvalOption:2,Value:-1}]}]}" })
            {
                // Both CommonQuery routes write the month unpadded, while TwinWhere writes
                // 2023-02-28 padded.
                Assert.Equal("2023-2-28", Condition(leap).Where[0].EvalReportDate(t));
                Assert.Equal("2023-2-28", Condition(leap).EvalParamValue(t).Where[0].Value);
                var twin = Condition(leap).Where[0];
                TwinWhere.EvalParamValue(twin, t);
                Assert.Equal("2023-02-28", twin.Value);
            }
        }

        [Fact]
        public void ChecksAddFiltersOnlyWhereNoneIsSet()
        {
            // Each Check adds an equality for one value and an In list for several; a second call
            // for an encode already filtered changes nothing, so the count stays three.
            var condition = Condition("{List:['S001N'], Where:[]}");
            condition.CheckSotckCode(new List<string> { "000001" });
            condition.CheckMergeType(new List<string> { "合并报表", "母公司报表" });
            condition.CheckReportDate(new List<DateTime> { new DateTime(2023, 12, 31) });
            Assert.Equal(new[] { WdWhereOptions.WhereOption1Eq, WdWhereOptions.WhereOption8InConstant, WdWhereOptions.WhereOption1Eq }, condition.Where.Select(w => w.State));
            Assert.Equal(new object[] { "000001", new List<string> { "合并报表", "母公司报表" }, "2023-12-31" }, condition.Where.Select(w => w.Value));

            condition.CheckSotckCode(new List<string> { "600000", "000002" });
            condition.CheckMergeType(new List<string> { "合并报表" });
            Assert.Equal(3, condition.Where.Count);
            Assert.Equal("000001", condition.Where[0].Value);

            var several = Condition("{Where:[]}");
            several.CheckReportDate(new List<DateTime> { new DateTime(2023, 12, 31), new DateTime(2024, 12, 31) });
            Assert.Equal(new object[] { "2023-12-31", "2024-12-31" }, (List<object>)several.Where[0].Value);
            several.CheckSotckCode(new List<string> { "600000", "000002" });
            Assert.Equal(WdWhereOptions.WhereOption8InConstant, several.Where[1].State);

            // A report-date filter already present is still replaced here, by an In list of month
            // ends: 2023-06-15 gives 2023-6-30 and 2024-03-01 gives 2024-3-31.
            var ruled = Condition("{Where:[{Encode:'F91996D',State:1,Value:'2000-12-31',Eval:[{EvalOption:2,Value:0}]}]}");
            ruled.CheckReportDate(new List<DateTime> { new DateTime(2023, 6, 15), new DateTime(2024, 3, 1) });
            Assert.Equal(WdWhereOptions.WhereOption8InConstant, ruled.Where[0].State);
            Assert.Equal(new object[] { "2023-6-30", "2024-3-31" }, (List<object>)ruled.Where[0].Value);
        }

        [Fact]
        public void GettersReadListsCommaStringsAndOrEqualities()
        {
            // Values are gathered from Where In lists first, then WhereOr equalities;
            // CheckMergeType still adds, since Where itself holds no merge-type filter.
            var lists = Condition(@"{Where:[{Encode:'F90001V',State:8,Value:['000001','600000']},{Encode:'F91996D',State:8,Value:['2023-12-31','2024-12-31']}],
                WhereOr:[{Encode:'F90001V',State:1,Value:'000002'},{Encode:'F91997V',State:1,Value:'母公司报表'},{Encode:'F91996D',State:1,Value:'2022-12-31'}]}");
            lists.CheckMergeType(new List<string> { "合并报表", "合并报表（调整）" });
            Assert.Equal(new[] { "000001", "600000", "000002" }, lists.GetStockCodes());
            Assert.Equal(new[] { "合并报表", "合并报表（调整）", "母公司报表" }, lists.GetMergeTypes());
            Assert.Equal(new[] { new DateTime(2023, 12, 31), new DateTime(2024, 12, 31), new DateTime(2022, 12, 31) }, lists.GetReportDates());

            // Comma-separated text under State 7 or 8, quoted or not, reads back as the same lists
            // as arrays.
            var strings = Condition(@"{Where:[{Encode:'F90001V',State:7,Value:""'000001','600000'""},{Encode:'F91997V',State:8,Value:'合并报表,母公司报表'},
                {Encode:'F91996D',State:8,Value:""'2023-12-31','2024-12-31'""}]}");
            Assert.Equal(new[] { "000001", "600000" }, strings.GetStockCodes());
            Assert.Equal(new[] { "合并报表", "母公司报表" }, strings.GetMergeTypes());
            Assert.Equal(new[] { new DateTime(2023, 12, 31), new DateTime(2024, 12, 31) }, strings.GetReportDates());

            var single = Condition("{List:['S001N','S002N'], Where:[{Encode:'F90001V',State:1,Value:'000001'},{Encode:'F91997V',State:1,Value:'合并报表'},{Encode:'F91996D',State:1,Value:'2024-12-31'}]}");
            Assert.Equal("000001", single.GetStockCode());
            Assert.Equal("合并报表", single.GetQuerySingleMergeType());
            Assert.Equal(new DateTime(2024, 12, 31), single.GetReportPeriod());
            Assert.Equal(default, Condition("{Where:[]}").GetReportPeriod());

            // F91997V and F91998V carry the same two labels, yet each comes back once; both
            // implementations read the same report period.
            var arrays = Condition(@"{Where:[{Encode:'F91997V',State:8,Value:['合并报表','母公司报表']},{Encode:'F91998V',State:8,Value:['合并报表','母公司报表']},
                {Encode:'F91996D',State:8,Value:['2024-12-31','2023-12-31']}]}");
            Assert.Equal(new[] { "合并报表", "母公司报表" }, arrays.GetMergeTypes());
            Assert.Equal(new[] { "合并报表", "母公司报表" }, Twin.GetMergeTypes(arrays));
            Assert.Equal(new DateTime(2024, 12, 31), arrays.GetReportPeriod());
            Assert.Equal(new DateTime(2024, 12, 31), Twin.GetReportPeriod(arrays));
            Assert.Equal("S001N", single.FirstEncode());
            Assert.Null(Condition("{List:[]}").FirstEncode());
        }

        [Fact]
        public void EncodeListsDescriptionsAndOldReportTypes()
        {
            var condition = Condition(@"{List:['S001N','F90001V'], Where:[{Encode:'F90001V',State:1,Value:'000001'},{Encode:'F91997V',State:1,Value:'合并本期'}],
                WhereOr:[{Encode:'F91997V',State:1,Value:'合并上期'},{Encode:'S002N',State:3,Value:1}],
                WhereOrArrayAnd:[[{Encode:'F91997V',State:1,Value:'母公司本期'},{Encode:'F91997V',State:1,Value:'母公司上期'},{Encode:'S003V',State:2,Value:'a'}]]}");

            // Encodes come from Where, WhereOr and each group in order of first use, once each;
            // GetAllEncodes puts List first without repeating F90001V.
            Assert.Equal(new[] { "F90001V", "F91997V", "S002N", "S003V" }, condition.GetConditionEncodeList());
            Assert.Equal(new[] { "S001N", "F90001V", "F91997V", "S002N", "S003V" }, condition.GetAllEncodes());

            // Each of the four old labels is rewritten in place to the label asserted at the same
            // position, in whichever list it sits.
            condition.CompatibleOldReportType();
            Assert.Equal(new object[] { "合并报表", "合并报表（调整）", "母公司报表", "母公司报表(调整)" },
                new[] { condition.Where[1], condition.WhereOr[0], condition.WhereOrArrayAnd[0][0], condition.WhereOrArrayAnd[0][1] }.Select(w => w.Value));

            // Each Where item adds [T n][Q n] from its year and quarter rules, 0 for a missing
            // rule; a condition without Where throws ArgumentNullException.
            Assert.Equal("[T1][Q2][T0][Q0]", Condition("{Where:[{Encode:'F91996D',Eval:[{EvalOption:1,Value:1},{EvalOption:2,Value:2}]},{Encode:'F91996D'}]}").TQDescribe());
            Assert.Throws<ArgumentNullException>(() => Condition("{}").TQDescribe());
        }

        [Fact]
        public void ConditionSqlWritesEachOperatorAndTheTwinItsNegations()
        {
            var sql = Condition(@"{Where:[{Encode:'F90001V',State:1,Value:""it's""},{Encode:'S003V',State:1,Value:null},{Encode:'S003V',State:2,Value:'al'},
                {Encode:'S001N',State:3,Value:1},{Encode:'F90001V',State:8,Value:['a','b']}], WhereOr:[{Encode:'S002N',State:5,Value:2},{Encode:'S002N',State:6,Value:3}]}").ConditionSelectSql();

            // The exact text is fixed: a leading 1 = 1, backquoted columns, doubled quotes inside
            // values, null as is null, LIKE wrapped in %, numbers quoted, and WhereOr items in one
            // AND ( ... OR ... ) group.
            Assert.Equal(" 1 = 1  AND `F90001V` = 'it''s'  AND `S003V` is null  AND `S003V` LIKE '%al%'  AND `S001N` > '1'  AND `F90001V` IN ('a','b') AND (  `S002N` < '2'  OR `S002N` <= '3'  ) ", sql);

            // Twin writes states 9, 10 and 11 as negations without backquotes; State 10 with null
            // becomes IS NOT NULL, and a quoted list with spaces becomes NOT IN.
            var negations = Twin.ConditionSql(Condition(@"{Where:[{Encode:'F90001V',State:10,Value:'a'},{Encode:'F90001V',State:10,Value:null},
                {Encode:'S003V',State:11,Value:'b'},{Encode:'F90001V',State:9,Value:""'c', 'd'""}]}").Where, WdConditionOptions.ConditionOption1And);
            Assert.Equal(" AND F90001V != 'a'  AND F90001V IS NOT NULL  AND S003V NOT LIKE '%b%'  AND F90001V NOT IN ('c','d')", negations);
        }

        [Theory]
        [InlineData("{Where:[{Encode:'S105V',State:1,Value:null}], WhereOr:[{Encode:'S106V',State:2,Value:\"ab'c\"},{Encode:'S107N',State:3,Value:3}]}", new[] { 1, 2 })]
        [InlineData("{Where:[{Encode:'S108V',State:7,Value:'m,n'}]}", new[] { 1, 2, 4 })]
        [InlineData("{Where:[{Encode:'S105V',State:1,Value:null}], WhereOrArrayAnd:[[{Encode:'S108V',State:1,Value:'n'},{Encode:'S108V',State:1,Value:'o'}],[{Encode:'S107N',State:4,Value:5}]]}", new[] { 1, 2, 3, 4 })]
        [InlineData("{WhereOrArrayAnd:[[{Encode:'S108V',State:8,Value:[]},{Encode:'S108V',State:1,Value:'n'}],[{Encode:'S107N',State:4,Value:5}]]}", new[] { 2, 4 })]
        [InlineData("{WhereOr:[{Encode:'S108V',State:8,Value:null},{Encode:'S107N',State:4,Value:7}]}", new[] { 4, 6 })]
        public void ConditionSelectSqlSelectsTheRowsAsAWhereClause(string json, int[] expected)
        {
            // Dropping first replaces a database left over when a failed assertion skipped the
            // final DROP.
            const string db = "etl_test_condition_sql";
            // Row 1 stores xab'cy. In the first case S105V is null on rows 1 to 3; WhereOr picks
            // rows 1 and 4 by LIKE and rows 2, 4 and 6 by S107N > 3; the AND leaves 1 and 2.
            EtlTestHost.Sql($@"DROP DATABASE IF EXISTS `{db}`; CREATE DATABASE `{db}`;
CREATE TABLE `{db}`.`t` (`ID` INT PRIMARY KEY, `S105V` VARCHAR(8) NULL, `S106V` VARCHAR(8), `S107N` INT, `S108V` VARCHAR(8));
INSERT INTO `{db}`.`t` VALUES (1,NULL,'xab''cy',1,'m'), (2,NULL,'z',5,'n'), (3,NULL,'z',2,'o'), (4,'a','ab''c',9,'n'), (5,'b','z',1,'o'), (6,'c','z',7,'p');");
            using var connection = new MySqlConnection($"Server={EtlTestHost.Host};Port={EtlTestHost.Port};Database={db};User ID={EtlTestHost.User};Password={EtlTestHost.Password};");
            connection.Open();
            foreach (var where in new[] { Condition(json).ConditionSelectSql(), Twin.ConditionSelectSql(Condition(json)) })
            {
                using var reader = new MySqlCommand("SELECT `ID` FROM `t` WHERE " + where + " ORDER BY `ID`", connection).ExecuteReader();
                var ids = new List<int>();
                while (reader.Read()) ids.Add(reader.GetInt32(0));
                Assert.Equal(expected, ids);
            }
            EtlTestHost.Sql($"DROP DATABASE `{db}`");
        }

        [Fact]
        public void EnumAndNumberHelpers()
        {
            // Description falls back to the number's text for a value with no member, and Color to
            // the member name when none is set.
            Assert.Equal("A股", MtStockTypeOption.Option1StockA.Description());
            Assert.Equal("99", ((MtStockTypeOption)99).Description());
            Assert.Equal(401u, MtStockStatusOption.Option401Archived.UintValue());
            Assert.Equal("danger", EtlJoinTableDataCategoryTypeOptions.Option2Fund.Color());
            Assert.Equal("Option1StockA", MtStockTypeOption.Option1StockA.Color());
            Assert.True(120.ContainsStates("12"));
            Assert.False(120.ContainsStates("3"));
            Assert.True(MtStockStatusOption.Option401Archived.InStatues(MtStockStatusOption.Option101Untreated, MtStockStatusOption.Option401Archived));
            Assert.False(MtStockStatusOption.Option401Archived.InStatues(MtStockStatusOption.Option101Untreated));
        }
    }
}

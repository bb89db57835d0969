/*
 * Builds MySQL SELECT text and a matching MySqlParameter list from a query condition, for both a
 * page of rows and a total row count. Two inputs are handled: a single-table condition that names
 * fields by string, and a multi-table condition that names fields by Id and adds configured joins.
 * Each public method appends clauses in SQL order into one StringBuilder (select list, FROM,
 * joins, WHERE, GROUP BY, then ORDER BY and LIMIT for pages only), and private helpers append to
 * that same builder and parameter list. Identifiers are wrapped in backticks, and filter values
 * are bound as parameters. The result carries the SQL, its parameters and the main table's
 * database name.
 */
using MySqlConnector;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Query;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension;
using System.Text;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery
{
    /// <summary>
    /// 单表Sql解析器
    /// </summary>
    public class WdFieldSqlResolver : IConditionResolver
    {
        /// <inheritdoc />
        public WdSqlParam ResolverQuerySql(IConditionAnalysisField analysisField)
        {
            // Stays null when the analysis field is neither of the two handled types, so callers
            // get null back rather than an exception for any other implementation.
            WdSqlParam res = null;
            // Single-table branch: fields are named by strings that may carry a table prefix, and
            // FROM names only the main table without a database, so the query depends on the
            // database passed back in DbName.
            if (analysisField is WdFieldConditionAnalysisField f)
            {
                var qc = f.Condition;
                var mainTable = f.MainTable;
                List<EtlJoinField> returnFields = null;
                List<MySqlParameter> param = new List<MySqlParameter>();
                var sb = new StringBuilder();
                sb.Append(" SELECT ");
                // With aggregation items the select list is built from them alone, each under an
                // alias of G plus the column name, and FilterField then acts as a list of those
                // aliases rather than of column names.
                if (qc.AGGField != null && qc.AGGField.Any())
                {
                    returnFields = new List<EtlJoinField>();
                    foreach (var item in qc.AGGField)
                    {
                        // Backticks are doubled so a name stays one quoted identifier; a name with
                        // no table prefix belongs to the main table.
                        var fieldArr = item.FieldName.Replace("`", "``").Split(".");
                        // For FieldName orders.amount the parts are orders and amount, so tbname
                        // is orders, igname is amount and the alias is Gamount; for a plain amount
                        // tbname falls back to the main table's name. Only the first and last
                        // parts are used.
                        var tbname = fieldArr.Length > 1 ? fieldArr.First() : mainTable.TableName;
                        var igname = fieldArr.Last();
                        var gname = $"G{igname}";
                        // A non-empty filter keeps only items whose alias it lists, e.g.
                        // FilterField [Gamount] skips an item on price; a null or empty filter
                        // keeps every item.
                        if (qc.FilterField != null && qc.FilterField.Any() && !qc.FilterField.Contains(gname))
                            continue;
                        // Each alias that is kept is recorded in returnFields as a longtext field,
                        // whatever the source column's type.
                        returnFields.Add(new EtlJoinField() { FieldName = gname, FieldType = "longtext" });
                        string fun = "";
                        // State picks the aggregate function; Option0Def leaves fun empty, which
                        // the ValState switch reads as writing the column or formatted value
                        // without a wrapping function.
                        switch (item.State)
                        {
                            case WdGroupOptions.Option0Def:
                                fun = "";
                                break;
                            case WdGroupOptions.Option1Max:
                                fun = "MAX";
                                break;
                            case WdGroupOptions.Option2Min:
                                fun = "MIN";
                                break;
                            case WdGroupOptions.Option3Avg:
                                fun = "AVG";
                                break;
                            case WdGroupOptions.Option4Sum:
                                fun = "SUM";
                                break;
                            case WdGroupOptions.Option5Count:
                                fun = "COUNT";
                                break;
                        }
                        // ValState shapes the value before aggregation: Option0Def uses the raw
                        // column, the others wrap it in MySQL DATE_FORMAT, where lowercase %y
                        // gives a two-digit year and %Y a four-digit one. An aggregate wraps the
                        // formatted text, e.g. MAX with Option5Date_Y_m gives
                        // MAX(DATE_FORMAT(`t`.`d`,'%Y-%m')) AS `Gd`.
                        switch (item.ValState)
                        {
                            case WdGroupValueOptions.Option0Def:
                                if (fun == "")
                                {
                                    sb.Append($" `{tbname}`.`{igname}` AS `{gname}` ");
                                }
                                else
                                {
                                    sb.Append($" {fun}(`{tbname}`.`{igname}`) AS `{gname}` ");
                                }
                                break;
                            case WdGroupValueOptions.Option1Date_y_m_d:
                                if (fun == "")
                                {
                                    sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m-%d') AS `{gname}` ");
                                }
                                else
                                {
                                    sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m-%d')) AS `{gname}` ");
                                }
                                break;
                            case WdGroupValueOptions.Option2Date_y_m:
                                if (fun == "")
                                {
                                    sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m') AS `{gname}` ");
                                }
                                else
                                    sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m')) AS `{gname}` ");
                                break;
                            case WdGroupValueOptions.Option3Date_y:
                                if (fun == "")
                                {
                                    sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%y') AS `{gname}` ");
                                }
                                else
                                    sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%y')) AS `{gname}` ");
                                break;
                            case WdGroupValueOptions.Option4Date_Y_m_d:
                                if (fun == "")
                                {
                                    sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m-%d') AS `{gname}` ");
                                }
                                else
                                    sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m-%d')) AS `{gname}` ");
                                break;
                            case WdGroupValueOptions.Option5Date_Y_m:
                                if (fun == "")
                                {
                                    sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m') AS `{gname}` ");
                                }
                                else
                                    sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m')) AS `{gname}` ");
                                break;
                            case WdGroupValueOptions.Option6Date_Y:
                                if (fun == "")
                                {
                                    sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%Y') AS `{gname}` ");
                                }
                                else
                                    sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%Y')) AS `{gname}` ");
                                break;
                        }
                        // Every emitted item is followed by a comma, and DeleteLast is called with
                        // that comma once the loop ends, before FROM is appended.
                        sb.Append(",");
                    }
                    sb.DeleteLast(",");
                    // FROM names the main table without a database; prefixed items refer to other
                    // tables only by name.
                    sb.Append($" FROM `{mainTable.TableName}` ");
                }
                else
                {
                    // Without aggregation the columns come from FieldQueryReturnFields: the fields
                    // named in FilterField when it is set, otherwise every field of the main
                    // table.
                    returnFields = FieldQueryReturnFields(mainTable, qc);
                    if (returnFields.Any())
                    {
                        // Columns are written under their own names and qualified by the main
                        // table, so result columns carry the field names with no alias.
                        foreach (var rtfield in returnFields)
                        {
                            // Each chosen field is looked up again in the main table by name and
                            // JoinTableId; the chosen entries come from that same JoinField list,
                            // so this lookup finds a non-null match for each of them.
                            var retField = mainTable.JoinField.FirstOrDefault(jf => jf.FieldName == rtfield.FieldName && jf.JoinTableId == rtfield.JoinTableId);
                            if (retField != null)
                            {
                                sb.Append($" `{mainTable.TableName}`.`{retField.FieldName}` ,");
                            }
                        }
                        sb.DeleteLast(",");
                        sb.Append($" FROM `{mainTable.TableName}` ");
                    }
                    else
                    {
                        sb.Append($" FROM `{mainTable.TableName}` ");
                    }
                }

                // Conditions go after FROM and before GROUP BY; ResolverQC opens with WHERE 1 = 1,
                // so every later condition can start with AND and an empty condition set still
                // leaves a valid clause.
                ResolverQC(qc, sb, param);
                // GROUP BY items are name strings, and ' , ' is written between them by comparing
                // each item's IndexOf position with the last index, e.g. [region, orders.year]
                // gives `region` , `orders`.`year`.
                if (qc.GPBField != null && qc.GPBField.Any())
                {
                    sb.Append(" GROUP BY ");
                    foreach (var item in qc.GPBField)
                    {
                        // A dotted name is written only when it has exactly two parts, table and
                        // column, each quoted separately; names with three or more parts are not
                        // written.
                        if (item.Contains("."))
                        {
                            var itemArr = item.Split(".");
                            if (itemArr.Length == 2)
                            {
                                sb.Append($" {QuoteIdentifier(itemArr[0])}.{QuoteIdentifier(itemArr[1])} ");
                            }
                        }
                        else
                        {
                            sb.Append($" {QuoteIdentifier(item)} ");
                        }
                        if (qc.GPBField.IndexOf(item) < qc.GPBField.Count - 1)
                        {
                            sb.Append($" , ");
                        }
                    }
                }
                // Sorting is appended after GROUP BY, matching the clause order SQL requires.
                if (qc.Sort != null && qc.Sort.Count > 0)
                {
                    ResolverSort(qc.Sort, sb);
                }
                // MySQL reads LIMIT a,b as offset a and row count b, so Current is used directly
                // as the number of rows to skip: Current 20 with Psize 10 returns rows 21 to 30.
                sb.Append($" LIMIT {qc.Current},{qc.Psize} ");
                // Params is the list filled by ResolverQC, and each placeholder in the text was
                // added to it under the same name, so Sql and Params have to be executed together.
                res = new WdSqlParam() { Sql = sb.ToString(), Params = param, DbName = mainTable.JoinDb.Name };
            }
            else if (analysisField is WdTableConditionAnalysisField tf)
            {
                // Multi-table branch: every field is addressed by Id and resolved against
                // tf.GetAllFields(), which all the lookups below search for main-table and
                // joined-table fields alike; ids with no match add nothing.
                var qc = tf.Condition;
                var mainTable = tf.MainTable;
                List<MySqlParameter> param = new List<MySqlParameter>();
                List<EtlJoinField> returnFields = null;
                var sb = new StringBuilder();
                sb.Append(" SELECT ");
                var allFields = tf.GetAllFields();
                // Aggregation items resolve their field by FieldId and use that field's own table
                // name, so aggregates can cover joined tables.
                if (qc.Aggregation != null && qc.Aggregation.Any())
                {
                    returnFields = new List<EtlJoinField>();
                    foreach (var item in qc.Aggregation)
                    {
                        var field = allFields.FirstOrDefault(e => e.Id == item.FieldId);
                        if (field != null)
                        {
                            var tbname = field.JoinTable.TableName;
                            var igname = field.FieldName;
                            var gname = $"G{igname}";
                            // qc.Fields here is a list of field ids; when it has entries, only
                            // aggregates over fields it contains are kept.
                            if (qc.Fields != null && qc.Fields.Any() && !qc.Fields.Contains(field.Id))
                                continue;
                            returnFields.Add(new EtlJoinField() { FieldName = gname, FieldType = "longtext" });
                            string fun = "";
                            switch (item.State)
                            {
                                case WdGroupOptions.Option0Def:
                                    fun = "";
                                    break;
                                case WdGroupOptions.Option1Max:
                                    fun = "MAX";
                                    break;
                                case WdGroupOptions.Option2Min:
                                    fun = "MIN";
                                    break;
                                case WdGroupOptions.Option3Avg:
                                    fun = "AVG";
                                    break;
                                case WdGroupOptions.Option4Sum:
                                    fun = "SUM";
                                    break;
                                case WdGroupOptions.Option5Count:
                                    fun = "COUNT";
                                    break;
                            }
                            switch (item.ValState)
                            {
                                case WdGroupValueOptions.Option0Def:
                                    if (fun == "")
                                    {
                                        sb.Append($" `{tbname}`.`{igname}` AS `{gname}` ");
                                    }
                                    else
                                    {
                                        sb.Append($" {fun}(`{tbname}`.`{igname}`) AS `{gname}` ");
                                    }
                                    break;
                                case WdGroupValueOptions.Option1Date_y_m_d:
                                    if (fun == "")
                                    {
                                        sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m-%d') AS `{gname}` ");
                                    }
                                    else
                                    {
                                        sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m-%d')) AS `{gname}` ");
                                    }
                                    break;
                                case WdGroupValueOptions.Option2Date_y_m:
                                    if (fun == "")
                                    {
                                        sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m') AS `{gname}` ");
                                    }
                                    else
                                        sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m')) AS `{gname}` ");
                                    break;
                                case WdGroupValueOptions.Option3Date_y:
                                    if (fun == "")
                                    {
                                        sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%y') AS `{gname}` ");
                                    }
                                    else
                                        sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%y')) AS `{gname}` ");
                                    break;
                                case WdGroupValueOptions.Option4Date_Y_m_d:
                                    if (fun == "")
                                    {
                                        sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m-%d') AS `{gname}` ");
                                    }
                                    else
                                        sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m-%d')) AS `{gname}` ");
                                    break;
                                case WdGroupValueOptions.Option5Date_Y_m:
                                    if (fun == "")
                                    {
                                        sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m') AS `{gname}` ");
                                    }
                                    else
                                        sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m')) AS `{gname}` ");
                                    break;
                                case WdGroupValueOptions.Option6Date_Y:
                                    if (fun == "")
                                    {
                                        sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%Y') AS `{gname}` ");
                                    }
                                    else
                                        sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%Y')) AS `{gname}` ");
                                    break;
                            }
                            // Items whose FieldId is not found add nothing, not even a comma, so
                            // dropped entries do not leave extra separators in the list.
                            sb.Append(",");
                        }
                    }
                    sb.DeleteLast(",");
                    // This FROM names the main table without a database, unlike the non-aggregate
                    // path below.
                    sb.Append($" FROM `{mainTable.TableName}` ");
                }
                else
                {
                    // Without aggregation, TableQueryReturnFields supplies main-table fields
                    // followed by joined-table fields.
                    returnFields = TableQueryReturnFields(mainTable, qc, tf.JoinTables);
                    if (returnFields.Any())
                    {
                        foreach (var retField in returnFields)
                        {
                            // Each column is written as `table`.`field` aliased to the field's Id
                            // in single quotes, which MySQL accepts as a column alias, so result
                            // columns are keyed by Id rather than by name.
                            sb.Append($" `{retField.JoinTable.TableName}`.`{retField.FieldName}` as '{retField.Id}' ,");
                        }
                        sb.DeleteLast(",");
                    }
                    // FROM is qualified with the main table's database, in the same way each
                    // joined table is qualified with its own below.
                    sb.Append($" FROM `{mainTable.JoinDb.Name}`.`{mainTable.TableName}` ");
                }
                // Joins follow the order of tf.JoinTables, each configured by the qc.Joins entry
                // with the same TableId; a join table with no matching entry is left out of the
                // SQL. qc.Joins must be non-null whenever JoinTables has entries, because
                // FirstOrDefault throws on a null source.
                if (tf.JoinTables != null && tf.JoinTables.Any())
                {
                    foreach (var joinTable in tf.JoinTables)
                    {
                        var tbName = joinTable.TableName;
                        var dbName = joinTable.JoinDb.Name;
                        var joinOpt = qc.Joins.FirstOrDefault(it => it.TableId == joinTable.Id);
                        if (joinOpt != null)
                        {
                            switch (joinOpt.JoinOption)
                            {
                                case WdTableQueryJoinOption.DefaultLeft:
                                    sb.Append($" LEFT JOIN ");
                                    break;
                                case WdTableQueryJoinOption.Right:
                                    sb.Append($" RIGHT JOIN ");
                                    break;
                                case WdTableQueryJoinOption.Inner:
                                    sb.Append($" INNER JOIN ");
                                    break;
                                case WdTableQueryJoinOption.Full:
                                    sb.Append($" FULL JOIN ");
                                    break;
                            }
                            sb.Append($" `{dbName}`.`{tbName}` ");
                            // ON 1 = 1 lets each resolved OnWith pair be appended as AND left =
                            // right. Pairs whose Left or Right id is not found are dropped, and if
                            // none resolve, the join keeps only 1 = 1 and pairs every row of both
                            // sides.
                            sb.Append($" ON 1 = 1 ");
                            foreach (var onWith in joinOpt.OnWith)
                            {
                                var lf = allFields.FirstOrDefault(e => e.Id == onWith.Left);
                                var rf = allFields.FirstOrDefault(e => e.Id == onWith.Right);
                                if (lf != null && rf != null)
                                {
                                    sb.Append($" AND `{lf.JoinTable.TableName}`.`{lf.FieldName}` = `{rf.JoinTable.TableName}`.`{rf.FieldName}` ");
                                }
                            }
                            sb.DeleteLast(",");
                        }
                    }
                }
                // ResolverTableQueryQC writes WHERE only when qc.Where has entries, unlike the
                // single-table ResolverQC, so the clause is absent when there are no filters.
                ResolverTableQueryQC(qc, sb, allFields, param);
                // Grouping ids resolve through allFields to `table`.`field`, each followed by a
                // comma that DeleteLast is then called with; ids with no match add nothing.
                if (qc.AggregationBy != null && qc.AggregationBy.Any())
                {
                    sb.Append(" GROUP BY ");
                    foreach (var byItem in qc.AggregationBy)
                    {
                        var fd = allFields.FirstOrDefault(e => e.Id == byItem);
                        if (fd != null)
                        {
                            sb.Append($" `{fd.JoinTable.TableName}`.`{fd.FieldName}` ,");
                        }
                    }
                    sb.DeleteLast(",");
                }
                if (qc.Sort != null && qc.Sort.Count > 0)
                {
                    // Sort items are also resolved by field id, so one allFields list drives the
                    // select list, joins, filters, grouping and ordering.
                    ResolverTableQuerySort(qc.Sort, allFields, sb);
                }
                // LIMIT has the same offset and count meaning as in the single-table branch.
                sb.Append($" LIMIT {qc.Current},{qc.Psize} ");

                // DbName is the main table's database, the same value FROM already names, so both
                // branches return the same result shape.
                res = new WdSqlParam() { Sql = sb.ToString(), Params = param, DbName = mainTable.JoinDb.Name };
            }

            return res;
        }

        /// <inheritdoc />
        public WdSqlParam ResolverTotalSql(IConditionAnalysisField analysisField)
        {
            // Count queries reuse the select, filter and grouping steps of ResolverQuerySql but
            // leave out ORDER BY and LIMIT, so the total covers every matching row rather than one
            // page.
            WdSqlParam res = null;
            if (analysisField is WdFieldConditionAnalysisField f)
            {
                var qc = f.Condition;
                var mainTable = analysisField.MainTable;
                StringBuilder sb = new StringBuilder();
                List<MySqlParameter> param = new List<MySqlParameter>();
                // The shape of the count depends on the condition: with aggregates the whole
                // aggregate query becomes a subquery whose rows are counted; with grouping only,
                // the inner query gives COUNT(*) per group and the outer COUNT gives the number of
                // groups; otherwise one COUNT(*) is taken over the filtered table.
                if (qc.AGGField != null && qc.AGGField.Any())
                {
                    sb.Append(@" SELECT COUNT(*) AS `MtTotal` from ( SELECT");
                }
                else if (qc.GPBField != null && qc.GPBField.Any())
                {
                    // For example, GPBField [region] with no aggregates gives SELECT
                    // COUNT(`MtGroupByTotal`.`MtTotal`) as `MtTotal` from( SELECT COUNT(*) AS
                    // `MtTotal` FROM `t` WHERE 1 = 1 GROUP BY `region` ) AS `MtGroupByTotal`.
                    sb.Append(@" SELECT COUNT(`MtGroupByTotal`.`MtTotal`) as `MtTotal` from( SELECT");
                }
                else
                {
                    sb.Append(@" SELECT ");
                }
                // Every aggregate item is written here and FilterField is not checked, unlike the
                // page query. Items are separated by ' , ' for every IndexOf position before the
                // last.
                if (qc.AGGField != null && qc.AGGField.Any())
                {
                    foreach (var item in qc.AGGField)
                    {
                        // Backticks are doubled so a name stays one quoted identifier; a name with
                        // no table prefix belongs to the main table.
                        var fieldArr = item.FieldName.Replace("`", "``").Split(".");
                        var tbname = fieldArr.Length > 1 ? fieldArr.First() : mainTable.TableName;
                        var igname = fieldArr.Last();
                        var gname = $"G{igname}";
                        string fun = "";
                        switch (item.State)
                        {
                            case WdGroupOptions.Option0Def:
                                fun = "";
                                break;
                            case WdGroupOptions.Option1Max:
                                fun = "MAX";
                                break;
                            case WdGroupOptions.Option2Min:
                                fun = "MIN";
                                break;
                            case WdGroupOptions.Option3Avg:
                                fun = "AVG";
                                break;
                            case WdGroupOptions.Option4Sum:
                                fun = "SUM";
                                break;
                            case WdGroupOptions.Option5Count:
                                fun = "COUNT";
                                break;
                        }
                        switch (item.ValState)
                        {
                            case WdGroupValueOptions.Option0Def:
                                if (fun == "")
                                {
                                    sb.Append($" `{tbname}`.`{igname}` AS `{gname}` ");
                                }
                                else
                                {
                                    sb.Append($" {fun}(`{tbname}`.`{igname}`) AS `{gname}` ");
                                }
                                break;
                            case WdGroupValueOptions.Option1Date_y_m_d:
                                if (fun == "")
                                {
                                    sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m-%d') AS `{gname}` ");
                                }
                                else
                                {
                                    sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m-%d')) AS `{gname}` ");
                                }
                                break;
                            case WdGroupValueOptions.Option2Date_y_m:
                                if (fun == "")
                                {
                                    sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m') AS `{gname}` ");
                                }
                                else
                                    sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m')) AS `{gname}` ");
                                break;
                            case WdGroupValueOptions.Option3Date_y:
                                if (fun == "")
                                {
                                    sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%y') AS `{gname}` ");
                                }
                                else
                                    sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%y')) AS `{gname}` ");
                                break;
                            case WdGroupValueOptions.Option4Date_Y_m_d:
                                if (fun == "")
                                {
                                    sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m-%d') AS `{gname}` ");
                                }
                                else
                                    sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m-%d')) AS `{gname}` ");
                                break;
                            case WdGroupValueOptions.Option5Date_Y_m:
                                if (fun == "")
                                {
                                    sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m') AS `{gname}` ");
                                }
                                else
                                    sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m')) AS `{gname}` ");
                                break;
                            case WdGroupValueOptions.Option6Date_Y:
                                if (fun == "")
                                {
                                    sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%Y') AS `{gname}` ");
                                }
                                else
                                    sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%Y')) AS `{gname}` ");
                                break;
                        }
                        if (qc.AGGField.IndexOf(item) < qc.AGGField.Count - 1)
                        {
                            sb.Append($" , ");
                        }
                    }
                    sb.Append($" FROM `{mainTable.TableName}` ");
                }
                else
                {
                    // COUNT(*) is added only when the main table has fields; in the grouping case
                    // it provides the MtTotal column that the outer query counts.
                    if (mainTable.JoinField.Any())
                    {
                        sb.Append($" COUNT(*) AS `MtTotal` ");
                    }
                    sb.Append($" FROM `{mainTable.TableName}` ");
                }

                // Filters sit inside the subquery when one is open, so both nested shapes count
                // only matching rows.
                ResolverQC(qc, sb, param);
                if (qc.GPBField != null && qc.GPBField.Any())
                {
                    sb.Append(" GROUP BY ");
                    foreach (var item in qc.GPBField)
                    {
                        if (item.Contains("."))
                        {
                            var itemArr = item.Split(".");
                            if (itemArr.Length == 2)
                            {
                                sb.Append($" {QuoteIdentifier(itemArr[0])}.{QuoteIdentifier(itemArr[1])} ");
                            }
                        }
                        else
                        {
                            sb.Append($" {QuoteIdentifier(item)} ");
                        }
                        if (qc.GPBField.IndexOf(item) < qc.GPBField.Count - 1)
                        {
                            sb.Append($" , ");
                        }
                    }
                    // The closing parenthesis and alias end the subquery opened in the prefix;
                    // MySQL requires a derived table to have an alias, and MtGroupByTotal supplies
                    // it.
                    sb.Append($" ) AS `MtGroupByTotal` ");
                }
                else if (qc.AGGField != null && qc.AGGField.Any())
                {
                    // With aggregates but no grouping, the subquery opened in the prefix still has
                    // to be closed here.
                    sb.Append($" ) AS `MtGroupByTotal` ");
                }
                res = new WdSqlParam() { Sql = sb.ToString(), Params = param, DbName = mainTable.JoinDb.Name };
            }
            else if (analysisField is WdTableConditionAnalysisField tf)
            {
                // Same three shapes as the single-table count, with Aggregation and AggregationBy
                // in place of AGGField and GPBField, fields resolved by id, and the joins repeated
                // so that filters on joined columns still apply.
                var qc = tf.Condition;
                var mainTable = analysisField.MainTable;
                StringBuilder sb = new StringBuilder();
                List<MySqlParameter> param = new List<MySqlParameter>();
                // This list holds every field from GetAllFields and serves only as the lookup
                // table for the ids used below.
                List<EtlJoinField> returnFields = tf.GetAllFields();
                if (qc.Aggregation != null && qc.Aggregation.Any())
                {
                    sb.Append(@" SELECT COUNT(*) AS `MtTotal` from ( SELECT");
                }
                else if (qc.AggregationBy != null && qc.AggregationBy.Any())
                {
                    sb.Append(@" SELECT COUNT(`MtGroupByTotal`.`MtTotal`) as `MtTotal` from( SELECT");
                }
                else
                {
                    sb.Append(@" SELECT ");
                }
                if (qc.Aggregation != null && qc.Aggregation.Any())
                {
                    foreach (var item in qc.Aggregation)
                    {
                        var field = returnFields.FirstOrDefault(e => e.Id == item.FieldId);
                        if (field != null)
                        {
                            var tbname = field.JoinTable.TableName;
                            var igname = field.FieldName;
                            // Aliases are positional here, e.g. the third Aggregation item becomes
                            // G2, so two aggregates of the same field get distinct names inside
                            // the subquery. qc.Fields is not checked in the count.
                            var gname = $"G{qc.Aggregation.IndexOf(item)}";
                            string fun = "";
                            switch (item.State)
                            {
                                case WdGroupOptions.Option0Def:
                                    fun = "";
                                    break;
                                case WdGroupOptions.Option1Max:
                                    fun = "MAX";
                                    break;
                                case WdGroupOptions.Option2Min:
                                    fun = "MIN";
                                    break;
                                case WdGroupOptions.Option3Avg:
                                    fun = "AVG";
                                    break;
                                case WdGroupOptions.Option4Sum:
                                    fun = "SUM";
                                    break;
                                case WdGroupOptions.Option5Count:
                                    fun = "COUNT";
                                    break;
                            }
                            switch (item.ValState)
                            {
                                case WdGroupValueOptions.Option0Def:
                                    if (fun == "")
                                    {
                                        sb.Append($" `{tbname}`.`{igname}` AS `{gname}` ");
                                    }
                                    else
                                    {
                                        sb.Append($" {fun}(`{tbname}`.`{igname}`) AS `{gname}` ");
                                    }
                                    break;
                                case WdGroupValueOptions.Option1Date_y_m_d:
                                    if (fun == "")
                                    {
                                        sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m-%d') AS `{gname}` ");
                                    }
                                    else
                                    {
                                        sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m-%d')) AS `{gname}` ");
                                    }
                                    break;
                                case WdGroupValueOptions.Option2Date_y_m:
                                    if (fun == "")
                                    {
                                        sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m') AS `{gname}` ");
                                    }
                                    else
                                        sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%y-%m')) AS `{gname}` ");
                                    break;
                                case WdGroupValueOptions.Option3Date_y:
                                    if (fun == "")
                                    {
                                        sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%y') AS `{gname}` ");
                                    }
                                    else
                                        sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%y')) AS `{gname}` ");
                                    break;
                                case WdGroupValueOptions.Option4Date_Y_m_d:
                                    if (fun == "")
                                    {
                                        sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m-%d') AS `{gname}` ");
                                    }
                                    else
                                        sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m-%d')) AS `{gname}` ");
                                    break;
                                case WdGroupValueOptions.Option5Date_Y_m:
                                    if (fun == "")
                                    {
                                        sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m') AS `{gname}` ");
                                    }
                                    else
                                        sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%Y-%m')) AS `{gname}` ");
                                    break;
                                case WdGroupValueOptions.Option6Date_Y:
                                    if (fun == "")
                                    {
                                        sb.Append($" DATE_FORMAT(`{tbname}`.`{igname}`,'%Y') AS `{gname}` ");
                                    }
                                    else
                                        sb.Append($" {fun}(DATE_FORMAT(`{tbname}`.`{igname}`,'%Y')) AS `{gname}` ");
                                    break;
                            }
                            if (qc.Aggregation.IndexOf(item) < qc.Aggregation.Count - 1)
                            {
                                sb.Append($" , ");
                            }
                        }
                    }
                    sb.Append($" FROM `{mainTable.TableName}` ");
                }
                else
                {
                    if (mainTable.JoinField.Any())
                    {
                        sb.Append($" COUNT(*) AS `MtTotal` ");
                    }
                    sb.Append($" FROM `{mainTable.TableName}` ");
                }
                // Joins are rebuilt exactly as in the page query, so the count sees the same
                // joined row set; qc.Joins must again be non-null when JoinTables has entries.
                if (tf.JoinTables != null && tf.JoinTables.Any())
                {
                    foreach (var joinTable in tf.JoinTables)
                    {
                        var tbName = joinTable.TableName;
                        var dbName = joinTable.JoinDb.Name;
                        var joinOpt = qc.Joins.FirstOrDefault(it => it.TableId == joinTable.Id);
                        if (joinOpt != null)
                        {
                            switch (joinOpt.JoinOption)
                            {
                                case WdTableQueryJoinOption.DefaultLeft:
                                    sb.Append($" LEFT JOIN ");
                                    break;
                                case WdTableQueryJoinOption.Right:
                                    sb.Append($" RIGHT JOIN ");
                                    break;
                                case WdTableQueryJoinOption.Inner:
                                    sb.Append($" INNER JOIN ");
                                    break;
                                case WdTableQueryJoinOption.Full:
                                    sb.Append($" FULL JOIN ");
                                    break;
                            }
                            sb.Append($" `{dbName}`.`{tbName}` ");
                            sb.Append($" ON 1 = 1 ");
                            foreach (var onWith in joinOpt.OnWith)
                            {
                                var lf = returnFields.FirstOrDefault(e => e.Id == onWith.Left);
                                var rf = returnFields.FirstOrDefault(e => e.Id == onWith.Right);
                                if (lf != null && rf != null)
                                {
                                    sb.Append($" AND `{lf.JoinTable.TableName}`.`{lf.FieldName}` = `{rf.JoinTable.TableName}`.`{rf.FieldName}` ");
                                }
                            }
                            sb.DeleteLast(",");
                        }
                    }
                }
                // Filters, grouping and the closing of the subquery follow in the same order as in
                // the single-table count.
                ResolverTableQueryQC(qc, sb, returnFields, param);
                if (qc.AggregationBy != null && qc.AggregationBy.Any())
                {
                    sb.Append(" GROUP BY ");
                    foreach (var byItem in qc.AggregationBy)
                    {
                        var fd = returnFields.FirstOrDefault(e => e.Id == byItem);
                        if (fd != null)
                        {
                            sb.Append($" `{fd.JoinTable.TableName}`.`{fd.FieldName}` ,");
                        }
                    }
                    sb.DeleteLast(",");
                    sb.Append($" ) AS `MtGroupByTotal` ");
                }
                else if (qc.Aggregation != null && qc.Aggregation.Any())
                {
                    sb.Append($" ) AS `MtGroupByTotal` ");
                }

                res = new WdSqlParam() { Sql = sb.ToString(), Params = param, DbName = mainTable.JoinDb.Name };
            }
            return res;
        }

        /// <summary>
        /// 设定单表查询返回字段
        /// </summary>
        /// <param name="jt"></param>
        /// <param name="qc"></param>
        /// <returns></returns>
        private List<EtlJoinField> FieldQueryReturnFields(EtlJoinTable jt, WdFieldQueryCondition qc)
        {
            // Names in FilterField match fields case-insensitively by lowercasing both sides, e.g.
            // ORDER_NO matches order_no. Unknown names are dropped, a name listed twice adds its
            // field twice, and the result follows FilterField order. Without a filter, every field
            // is returned in JoinField order.
            var res = new List<EtlJoinField>();
            if (qc.FilterField != null && qc.FilterField.Any())
            {
                foreach (var field in qc.FilterField)
                {
                    var fd = jt.JoinField.FirstOrDefault(jf => jf.FieldName.ToLower() == field.ToLower());
                    if (fd != null)
                    {
                        res.Add(fd);
                    }
                }
            }
            else
            {
                foreach (var field in jt.JoinField)
                {
                    res.Add(field);
                }
            }

            return res;
        }

        /// <summary>
        /// 设定多表查询返回字段
        /// </summary>
        /// <param name="jt"></param>
        /// <param name="condition"></param>
        /// <param name="joinTables"></param>
        /// <returns></returns>
        private List<EtlJoinField> TableQueryReturnFields(EtlJoinTable jt, WdTableQueryCondition condition, List<EtlJoinTable> joinTables)
        {
            // With condition.Fields set, its ids are matched only against main-table fields.
            // Joined-table columns are chosen separately by each join's own Fields list and
            // resolved inside the join table whose Id equals that join's TableId. The result lists
            // main-table fields first, then join fields in condition.Joins order.
            var res = new List<EtlJoinField>();
            if (condition.Fields != null && condition.Fields.Any())
            {
                foreach (var fieldId in condition.Fields)
                {
                    var fd = jt.JoinField.FirstOrDefault(jf => jf.Id == fieldId);
                    if (fd != null)
                    {
                        res.Add(fd);
                    }
                }
                if (joinTables != null && joinTables.Any() && condition.Joins != null && condition.Joins.Any())
                {
                    foreach (var join in condition.Joins)
                    {
                        if (join.Fields != null && join.Fields.Any())
                        {
                            var mfd = joinTables.FirstOrDefault(it => it.Id == join.TableId);
                            if (mfd != null)
                            {
                                foreach (var joinFieldId in join.Fields)
                                {
                                    var jd = mfd.JoinField.FirstOrDefault(e => e.Id == joinFieldId);
                                    if (jd != null)
                                    {
                                        res.Add(jd);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Without a field list, every main-table field is returned, plus every field of
                // every join table; join fields are added only when condition.Joins has entries.
                // Which tables actually appear in the SQL is decided separately by the join loop.
                foreach (var field in jt.JoinField)
                {
                    res.Add(field);
                }
                if (joinTables != null && joinTables.Any() && condition.Joins != null && condition.Joins.Any())
                {
                    foreach (var it in joinTables)
                    {
                        foreach (var field in it.JoinField)
                        {
                            res.Add(field);
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// 多表查询条件
        /// </summary>
        /// <param name="qc"></param>
        /// <param name="sbsql"></param>
        /// <param name="allFields"></param>
        /// <param name="param"></param>
        private void ResolverTableQueryQC(WdTableQueryCondition qc, StringBuilder sbsql, List<EtlJoinField> allFields, List<MySqlParameter> param)
        {
            // Each Where item resolves its field by id, and unknown ids add neither text nor a
            // parameter. Columns are qualified as `table`.`field` through the field's JoinTable,
            // so a condition on a joined column needs that table to be joined.
            if (qc.Where != null && qc.Where.Any())
            {
                sbsql.Append(" WHERE 1 = 1 ");
                foreach (var item in qc.Where)
                {
                    var field = allFields.FirstOrDefault(e => e.Id == item.FieldId);
                    if (field != null)
                    {
                        // rnum is appended to the parameter name so that two conditions on one
                        // field get different names, as far as WdRand.RandNum returns different
                        // values; the name is built from FieldName and rnum as they stand.
                        string rnum = WdRand.RandNum();
                        switch (item.State)
                        {
                            case WdWhereOptions.WhereOption1Eq:
                                // Equality has three forms: a null Value becomes IS NULL, the
                                // exact strings null and not null are written into the SQL after
                                // IS, and any other value is bound as a parameter.
                                if (item.Value == null)
                                {
                                    sbsql.Append($" AND `{field.JoinTable.TableName}`.`{field.FieldName}` is null ");
                                }
                                else if (item.Value?.ToString() == "null" || item.Value?.ToString() == "not null")
                                {
                                    sbsql.Append($" AND `{field.JoinTable.TableName}`.`{field.FieldName}` is {item.Value} ");
                                }
                                else
                                {
                                    sbsql.Append($" AND `{field.JoinTable.TableName}`.`{field.FieldName}` = @bp_{field.FieldName + rnum} ");
                                    param.Add(new MySqlParameter($"@bp_{field.FieldName + rnum}", item.Value));
                                }
                                break;
                            case WdWhereOptions.WhereOption2Ct:
                                // Contains wraps the value in % on both sides, e.g. abc binds
                                // %abc%; a null value interpolates as an empty string, which gives
                                // %%.
                                sbsql.Append($" AND `{field.JoinTable.TableName}`.`{field.FieldName}` like @bp_{field.FieldName + rnum} ");
                                param.Add(new MySqlParameter($"@bp_{field.FieldName + rnum}", $"%{item.Value}%"));
                                break;
                            case WdWhereOptions.WhereOption3Gt:
                                sbsql.Append($" AND `{field.JoinTable.TableName}`.`{field.FieldName}` > @bp_{field.FieldName + rnum} ");
                                param.Add(new MySqlParameter($"@bp_{field.FieldName + rnum}", item.Value));
                                break;
                            case WdWhereOptions.WhereOption4Ge:
                                sbsql.Append($" AND `{field.JoinTable.TableName}`.`{field.FieldName}` >= @bp_{field.FieldName + rnum} ");
                                param.Add(new MySqlParameter($"@bp_{field.FieldName + rnum}", item.Value));
                                break;
                            case WdWhereOptions.WhereOption5Lt:
                                sbsql.Append($" AND `{field.JoinTable.TableName}`.`{field.FieldName}` < @bp_{field.FieldName + rnum} ");
                                param.Add(new MySqlParameter($"@bp_{field.FieldName + rnum}", item.Value));
                                break;
                            case WdWhereOptions.WhereOption6Le:
                                sbsql.Append($" AND `{field.JoinTable.TableName}`.`{field.FieldName}` <= @bp_{field.FieldName + rnum} ");
                                param.Add(new MySqlParameter($"@bp_{field.FieldName + rnum}", item.Value));
                                break;
                            case WdWhereOptions.WhereOption7Isd:
                                // FIND_IN_SET looks for the column's value among the
                                // comma-separated entries of the bound string, e.g. binding a,b,c
                                // matches rows whose column is a, b or c.
                                sbsql.Append($" AND find_in_set(`{field.JoinTable.TableName}`.`{field.FieldName}`,@bp_{field.FieldName + rnum}) ");
                                param.Add(new MySqlParameter($"@bp_{field.FieldName + rnum}", item.Value));
                                break;
                            case WdWhereOptions.WhereOption8InConstant:
                                // A null Value adds nothing for IN.
                                if (item.Value != null)
                                {
                                    // An IEnumerable<object> value, such as a List<object> or a
                                    // string[] through array covariance, is used element by
                                    // element. A plain string is IEnumerable<char>, and covariance
                                    // does not cover the value type char, so strings and all other
                                    // values go through SplitInValues.
                                    var p = item.Value as IEnumerable<object> ?? SplitInValues(item.Value.ToString());
                                    var inNames = p.Select((it, i) => $"@bp_{field.FieldName + rnum}_{i}").ToList();
                                    param.AddRange(p.Select((it, i) => new MySqlParameter($"@bp_{field.FieldName + rnum}_{i}", $"{it}")));
                                    // Each element is bound as its string form under suffix _0, _1
                                    // and so on. An empty list yields IN (NULL), which SQL never
                                    // evaluates as true, so the condition then matches no rows.
                                    sbsql.Append($" AND `{field.JoinTable.TableName}`.`{field.FieldName}` IN ({string.Join(",", inNames.DefaultIfEmpty("NULL"))}) ");
                                }
                                break;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// 多表查询排序
        /// </summary>
        /// <param name="sorts"></param>
        /// <param name="allFields"></param>
        /// <param name="sbsql"></param>
        private void ResolverTableQuerySort(List<WdConditionTableFieldSortItem> sorts, List<EtlJoinField> allFields, StringBuilder sbsql)
        {
            // Each sort item resolves its field by id and appends `table`.`field` with ASC or DESC
            // and a trailing comma; DeleteLast is called with the comma after all items. Unknown
            // ids are skipped.
            sbsql.Append(" ORDER BY ");
            foreach (var item in sorts)
            {
                var field = allFields.FirstOrDefault(e => e.Id == item.FieldId);
                if (field != null)
                {
                    sbsql.Append($"`{field.JoinTable.TableName}`.`{field.FieldName}`");
                    switch (item.State)
                    {
                        case WdSortOptions.SortOption1Asc:
                            sbsql.Append(" ASC ,");
                            break;
                        case WdSortOptions.SortOption2Desc:
                            sbsql.Append(" DESC ,");
                            break;
                    }
                }
            }
            sbsql.DeleteLast(",");
        }
        /// <summary>
        /// 单表查询排序
        /// </summary>
        /// <param name="sort"></param>
        /// <param name="sbsql"></param>
        private void ResolverSort(List<WdConditionSort> sort, StringBuilder sbsql)
        {
            // ORDER BY is written only with the first item, and a comma after every item but the
            // last, both based on the item's IndexOf position. For example, [name Asc, age Desc]
            // yields ORDER BY `name` ASC , `age` DESC. Names go through QuoteIdentifier, so
            // orders.date becomes `orders`.`date`.
            foreach (var it in sort)
            {
                var idx = sort.IndexOf(it);
                switch (it.State)
                {
                    case WdSortOptions.SortOption1Asc:
                        sbsql.Append(@$" {(idx == 0 ? "ORDER BY" : "")} {QuoteIdentifier(it.FieldName)} ASC {(idx != sort.Count - 1 ? "," : "")} ");
                        break;
                    case WdSortOptions.SortOption2Desc:
                        sbsql.Append(@$" {(idx == 0 ? "ORDER BY" : "")} {QuoteIdentifier(it.FieldName)} DESC {(idx != sort.Count - 1 ? "," : "")} ");
                        break;
                }
            }
        }
        /// <summary>
        /// 单表查询条件
        /// </summary>
        /// <param name="qc"></param>
        /// <param name="sbsql"></param>
        /// <param name="param"></param>
        private void ResolverQC(WdFieldQueryCondition qc, StringBuilder sbsql, List<MySqlParameter> param)
        {
            // WHERE 1 = 1 is written unconditionally as the anchor for every AND that follows.
            // Three groups are then added in order: Where items each joined with AND, WhereOr as
            // one parenthesised OR group, and WhereOrArrayAnd as parenthesised OR groups joined
            // with AND.
            sbsql.Append(" WHERE 1 = 1 ");

            if (qc.Where != null && qc.Where.Any())
            {
                foreach (var item in qc.Where)
                {
                    // Each condition takes a fresh WdRand.RandNum value as the suffix of its
                    // parameter name.
                    var idx = WdRand.RandNum();
                    string andOr = "AND";
                    ResolverCondition(sbsql, param, item, idx, andOr);
                }
            }

            if (qc.WhereOr != null && qc.WhereOr.Any())
            {
                sbsql.Append(" AND (");
                foreach (var item in qc.WhereOr)
                {
                    var idx = WdRand.RandNum();
                    // The first OR item gets an empty connector so the group reads ( a Or b )
                    // instead of starting with Or. For example, WhereOr [x = 1, y = 2] gives AND (
                    // `x` = @bp_x plus suffix Or `y` = @bp_y plus suffix ).
                    string andOr = qc.WhereOr.IndexOf(item) == 0 ? "" : "Or";
                    ResolverCondition(sbsql, param, item, idx, andOr);
                }
                sbsql.Append(" ) ");
            }

            if (qc.WhereOrArrayAnd != null && qc.WhereOrArrayAnd.Any())
            {
                // Each inner list is one OR group and the groups are ANDed, e.g. [[a, b], [c]]
                // gives AND ( (a Or b) AND (c) ); the whole block is one more AND term after the
                // plain Where conditions.
                sbsql.Append(" AND (");
                foreach (var item in qc.WhereOrArrayAnd)
                {
                    if (qc.WhereOrArrayAnd.IndexOf(item) == 0)
                    {
                        sbsql.Append(" (");
                    }
                    else
                    {
                        sbsql.Append(" AND (");
                    }
                    foreach (var p in item)
                    {
                        var idx = WdRand.RandNum();
                        string andOr = item.IndexOf(p) == 0 ? "" : "Or";
                        ResolverCondition(sbsql, param, p, idx, andOr);
                    }
                    sbsql.Append(" ) ");
                }
                sbsql.Append(" ) ");
            }
        }
        /// <summary>
        /// 组成查询条件
        /// </summary>
        /// <param name="sbsql"></param>
        /// <param name="param"></param>
        /// <param name="item"></param>
        /// <param name="idx"></param>
        /// <param name="andOr"></param>
        private static void ResolverCondition(StringBuilder sbsql, List<MySqlParameter> param, WdConditionField item, string idx, string andOr)
        {
            // Builds one predicate prefixed by andOr, which ResolverQC sets to AND, Or or empty.
            // The column goes through QuoteIdentifier and the placeholder through ParamName, and
            // any bound value is added to param under exactly that placeholder, so text and
            // parameters stay paired.
            var column = QuoteIdentifier(item.FieldName);
            var pname = ParamName(item.FieldName, idx);
            switch (item.State)
            {
                case WdWhereOptions.WhereOption1Eq:
                    // A null Value gives IS NULL, the exact strings null and not null are written
                    // after IS as they are, and any other value becomes = placeholder with the
                    // value bound.
                    if (item.Value == null)
                    {
                        sbsql.Append($" {andOr} {column} is null ");
                    }
                    else if (item.Value?.ToString() == "null" || item.Value?.ToString() == "not null")
                    {
                        sbsql.Append($" {andOr} {column} is {item.Value} ");
                    }
                    else
                    {
                        sbsql.Append($" {andOr} {column} = {pname} ");
                        param.Add(new MySqlParameter(pname, item.Value));
                    }
                    break;
                case WdWhereOptions.WhereOption2Ct:
                    sbsql.Append($" {andOr} {column} like {pname} ");
                    // Contains binds the value between % signs, so abc searches for %abc% and a
                    // null value binds %%.
                    param.Add(new MySqlParameter(pname, $"%{item.Value}%"));
                    break;
                case WdWhereOptions.WhereOption3Gt:
                    sbsql.Append($" {andOr} {column} > {pname} ");
                    param.Add(new MySqlParameter(pname, item.Value));
                    break;
                case WdWhereOptions.WhereOption4Ge:
                    sbsql.Append($" {andOr} {column} >= {pname} ");
                    param.Add(new MySqlParameter(pname, item.Value));
                    break;
                case WdWhereOptions.WhereOption5Lt:
                    sbsql.Append($" {andOr} {column} < {pname} ");
                    param.Add(new MySqlParameter(pname, item.Value));
                    break;
                case WdWhereOptions.WhereOption6Le:
                    sbsql.Append($" {andOr} {column} <= {pname} ");
                    param.Add(new MySqlParameter(pname, item.Value));
                    break;
                case WdWhereOptions.WhereOption7Isd:
                    // The column's value is looked up in the comma-separated list bound as the
                    // parameter.
                    sbsql.Append($" {andOr} find_in_set({column},{pname}) ");
                    param.Add(new MySqlParameter(pname, item.Value));
                    break;
                case WdWhereOptions.WhereOption8InConstant:
                    if (item.Value != null)
                    {
                        // IN uses an IEnumerable<object> element by element, or splits any other
                        // value with SplitInValues. Each element gets placeholder pname_0, pname_1
                        // and so on, e.g. @bp_status42_0, and an empty element list gives IN
                        // (NULL), which matches nothing.
                        var f = item.Value as IEnumerable<object> ?? SplitInValues(item.Value.ToString());
                        var inNames = f.Select((it, i) => $"{pname}_{i}").ToList();
                        param.AddRange(f.Select((it, i) => new MySqlParameter($"{pname}_{i}", $"{it}")));
                        sbsql.Append($" {andOr} {column} IN ({string.Join(",", inNames.DefaultIfEmpty("NULL"))}) ");
                    }
                    break;
            }
        }

        private static string QuoteIdentifier(string name)
        {
            // Splits on dots and quotes each part separately: surrounding whitespace and backticks
            // are trimmed, remaining backticks are doubled, and the part is wrapped in backticks.
            // So orders.amount becomes `orders`.`amount` and ` name ` becomes `name`, while a null
            // name is treated as empty and yields two backticks.
            return string.Join(".", (name ?? "").Split('.').Select(part => $"`{part.Trim().Trim('`').Replace("`", "``")}`"));
        }

        private static string ParamName(string fieldName, string idx)
        {
            // Keeps only letters, digits and underscores from the field name followed by idx, then
            // prefixes @bp_, e.g. order-date with idx 17 gives @bp_orderdate17.
            // char.IsLetterOrDigit accepts any Unicode letter, so non-Latin names keep their
            // characters, and a null field name contributes nothing.
            return "@bp_" + new string(((fieldName ?? "") + idx).Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray());
        }

        private static List<object> SplitInValues(string value)
        {
            // Splits on every comma, then trims whitespace and after that any leading or trailing
            // single or double quotes from each piece, e.g. 'a', "b" ,c gives a, b and c. Quotes
            // do not group text, so a quoted value that contains a comma is split in two, and an
            // empty string gives one empty element.
            return value.Split(',').Select(v => (object)v.Trim().Trim('\'', '"')).ToList();
        }

    }
}

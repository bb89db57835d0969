/*
 * Extension methods for a WdEncodeQueryCondition: they copy it, fill in stock code, statement type
 * and report date filters, read those filters back, collect the field encodes it uses, and turn it
 * into a SQL WHERE fragment. The JSON round trip in Copy and CopyEvalParamValue gives callers a
 * separate object graph to change. The Check* methods and CompatibleOldReportType change the
 * condition in place. ConditionSelectSql builds its text with ConditionSql, which quotes every
 * value through EscapeSqlValue and SplitValueList. Most readers look up Where by Encode, so Where
 * must be non-null before they are called.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Constant;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Condition
{
    /// <summary>
    /// Stateless helpers: every method works only on the condition or lists passed in, so calls can
    /// be made in any order. The only order effect is that a Check* method does nothing for an
    /// encode that Where already holds, except CheckReportDate, which rewrites it.
    /// </summary>
    public static class WdEncodeQueryConditionExtension
    {
        /// <summary>
        /// 复制查询指标值替换表达式为参数的值
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static WdEncodeQueryCondition CopyEvalParamValue(this WdEncodeQueryCondition condition, DateTime t)
        {
            // Serializing to a JObject and reading it back gives a copy whose lists and where
            // items are separate from the source, so evaluating parameters below leaves the
            // caller's condition unchanged.
            var copy = JObject.FromObject(condition).ToObject<WdEncodeQueryCondition>();
            // Unlike EvalParamValue, this copy turns each null where collection into an empty
            // list, so callers of the result can enumerate Where, WhereOr and WhereOrArrayAnd
            // without null checks.
            if (copy.Where != null)
            {
                copy.Where.EvalParamValues(t);
            }
            else
            {
                copy.Where = new List<WdQueryWhere>();
            }

            if (copy.WhereOr != null)
            {
                copy.WhereOr.EvalParamValues(t);
            }
            else
            {
                copy.WhereOr = new List<WdQueryWhere>();
            }

            // WhereOrArrayAnd is a list of lists, so it goes through the list-of-lists overload
            // rather than EvalParamValues.
            if (copy.WhereOrArrayAnd != null)
            {
                copy.WhereOrArrayAnd.EvalParamValuesList(t);
            }
            else
            {
                copy.WhereOrArrayAnd = new List<List<WdQueryWhere>>();
            }

            // WhereAndArrayOr is neither evaluated nor defaulted here; it keeps whatever the JSON
            // round trip produced.
            return copy;
        }


        /// <summary>
        /// 复制查询条件
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static WdEncodeQueryCondition Copy(this WdEncodeQueryCondition condition)
        {
            // Same JSON round trip as CopyEvalParamValue but with no evaluation, so null where
            // collections stay null in the copy.
            return JObject.FromObject(condition).ToObject<WdEncodeQueryCondition>();
        }

        /// <summary>
        /// 替换表达式为参数的值
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static WdEncodeQueryCondition EvalParamValue(this WdEncodeQueryCondition condition, DateTime t)
        {
            // Works in place on the given condition: null collections are skipped and left null,
            // and the same instance is returned so calls can be chained.
            if (condition.Where != null)
            {
                condition.Where.EvalParamValues(t);
            }

            if (condition.WhereOr != null)
            {
                condition.WhereOr.EvalParamValues(t);
            }

            if (condition.WhereOrArrayAnd != null)
            {
                condition.WhereOrArrayAnd.EvalParamValuesList(t);
            }
            return condition;
        }

        /// <summary>
        /// 当stock_code没有查询字段时会自动添加
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="stockCodes"></param>
        public static void CheckSotckCode(this WdEncodeQueryCondition condition, List<string> stockCodes)
        {
            // Where must be non-null here, since FirstOrDefault on a null list throws; an existing
            // STOCK_CODE filter is left exactly as it is.
            var stockWhere = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.STOCK_CODE);
            // Nothing is added when stockCodes is empty, so an empty list means no stock filter
            // rather than a filter that matches nothing.
            if (stockWhere == null && stockCodes.Any())
            {
                stockWhere = new WdQueryWhere
                {
                    Encode = WdEncodeConstant.STOCK_CODE,
                };
                // Several codes become one IN filter holding the list itself, for example
                // ["A","B"] gives State In with Value ["A","B"], which ConditionSql later writes
                // as IN ('A','B').
                if (stockCodes.Count > 1)
                {
                    stockWhere.State = WdWhereOptions.WhereOption8InConstant;
                    stockWhere.Value = stockCodes;
                }
                else
                {
                    stockWhere.State = WdWhereOptions.WhereOption1Eq;
                    // With exactly one code the filter is an equality on that string, so
                    // ConditionSql writes it as = 'A'.
                    stockWhere.Value = stockCodes.FirstOrDefault();
                }

                // The new filter is added to the caller's Where list, so the change is visible
                // through the condition passed in.
                condition.Where.Add(stockWhere);
            }
        }
        /// <summary>
        /// 当报表类型没有查询字段时会自动添加
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="mergeTypes"></param>
        public static void CheckMergeType(this WdEncodeQueryCondition condition, List<string> mergeTypes)
        {
            // Same rules as CheckSotckCode but keyed on STATEMENT_TYPE_CODE: an existing filter
            // wins, and an empty mergeTypes list adds nothing.
            var mergeTypeWhere = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.STATEMENT_TYPE_CODE);
            if (mergeTypeWhere == null && mergeTypes.Any())
            {
                mergeTypeWhere = new WdQueryWhere
                {
                    Encode = WdEncodeConstant.STATEMENT_TYPE_CODE,
                };
                // More than one type gives an IN filter over the list; a single type gives an
                // equality on that string.
                if (mergeTypes.Count > 1)
                {
                    mergeTypeWhere.State = WdWhereOptions.WhereOption8InConstant;
                    mergeTypeWhere.Value = mergeTypes;
                }
                else
                {
                    mergeTypeWhere.State = WdWhereOptions.WhereOption1Eq;
                    mergeTypeWhere.Value = mergeTypes.FirstOrDefault();
                }

                condition.Where.Add(mergeTypeWhere);
            }
        }

        /// <summary>
        /// 当报告期没有查询字段时会自动添加，已有时替换为指定报告期
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="dates"></param>
        public static void CheckReportDate(this WdEncodeQueryCondition condition, List<DateTime> dates)
        {
            // Unlike the stock code and statement type checks, an existing REPORT_DATE filter is
            // not kept as is: the branch after the new-filter case rewrites its value from dates.
            var reportDateWhere = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.REPORT_DATE);
            if (reportDateWhere == null && dates.Any())
            {
                reportDateWhere = new WdQueryWhere
                {
                    Encode = WdEncodeConstant.REPORT_DATE,
                };
                // For a new filter, several dates give an IN list built one value per date, and a
                // single date gives an equality on one value.
                if (dates.Count > 1)
                {
                    reportDateWhere.State = WdWhereOptions.WhereOption8InConstant;
                    List<object> objects = new List<object>();
                    foreach (var it in dates)
                    {
                        // Each date is evaluated on its own copy of reportDateWhere rather than on
                        // reportDateWhere itself, and the copy is then dropped.
                        var wd = reportDateWhere.Copy();
                        // When EvalReportDate gives null the plain date is used as text, so
                        // 2023-12-31 goes in as "2023-12-31".
                        objects.Add(wd.EvalReportDate(it) ?? it.ToString("yyyy-MM-dd"));
                    }
                    reportDateWhere.Value = objects;
                }
                else
                {
                    reportDateWhere.State = WdWhereOptions.WhereOption1Eq;
                    var wd = reportDateWhere.Copy();
                    // Same evaluation as the loop above, done once for the only date, with the
                    // same yyyy-MM-dd text as fallback.
                    reportDateWhere.Value = wd.EvalReportDate(dates.FirstOrDefault()) ?? dates.FirstOrDefault().ToString("yyyy-MM-dd");
                }

                condition.Where.Add(reportDateWhere);
            }
            else if (reportDateWhere != null && dates.Any())
            {
                // An existing filter becomes an IN filter even for a single date, and its previous
                // Value is replaced rather than merged.
                reportDateWhere.State = WdWhereOptions.WhereOption8InConstant;
                List<object> objects = new List<object>();
                foreach (var it in dates)
                {
                    var wd = reportDateWhere.Copy();
                    // This branch has no yyyy-MM-dd fallback, so whatever EvalReportDate returns,
                    // null included, is stored in the list.
                    objects.Add(wd.EvalReportDate(it));
                }
                reportDateWhere.Value = objects;
            }
        }


        /// <summary>
        /// 获取查询列表中的第一个编码
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static string FirstEncode(this WdEncodeQueryCondition condition)
        {
            // Returns null both when List is null and when it is empty, so callers cannot tell
            // those two cases apart.
            if (condition.List != null && condition.List.Any())
            {
                return condition.List.First();
            }
            return null;
        }
        /// <summary>
        /// 获取查询条件中所有条件的编码，去重
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<string> GetConditionEncodeList(this WdEncodeQueryCondition condition)
        {
            // Collects encodes from Where, WhereOr and both nested collections, but not from List;
            // GetAllEncodes also includes List.
            List<string> encodes = new List<string>();
            if (condition.Where != null && condition.Where.Any())
            {
                // The per-collection Distinct only trims work here; the Distinct on the final list
                // is what removes repeats across collections.
                encodes.AddRange(condition.Where.Select(it => it.Encode).Distinct().ToList());
            }
            if (condition.WhereOr != null && condition.WhereOr.Any())
            {
                encodes.AddRange(condition.WhereOr.Select(it => it.Encode).Distinct().ToList());
            }
            if (condition.WhereOrArrayAnd != null && condition.WhereOrArrayAnd.Any())
            {
                // Inner lists are not null-checked, so a null group inside WhereOrArrayAnd or
                // WhereAndArrayOr throws here.
                foreach (var wheres in condition.WhereOrArrayAnd)
                {
                    encodes.AddRange(wheres.Select(it => it.Encode).Distinct().ToList());
                }
            }
            if (condition.WhereAndArrayOr != null && condition.WhereAndArrayOr.Any())
            {
                foreach (var wheres in condition.WhereAndArrayOr)
                {
                    encodes.AddRange(wheres.Select(it => it.Encode).Distinct().ToList());
                }
            }
            // Distinct keeps the first occurrence, so the order follows Where, then WhereOr, then
            // the nested groups.
            return encodes.Distinct().ToList();
        }

        /// <summary>
        /// 从查询条件中取得指定报告日期
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static DateTime GetReportPeriod(this WdEncodeQueryCondition condition)
        {
            // With no REPORT_DATE filter the result is default(DateTime), 0001-01-01, which
            // callers can check for as "no period set".
            var dt = new DateTime();
            var wd = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.REPORT_DATE);
            if (wd != null)
            {
                // For a list value only the first element is used, so ["2023-12-31","2022-12-31"]
                // gives 2023-12-31; a single value is converted directly.
                dt = Convert.ToDateTime(wd.Value is IEnumerable<object> dates ? dates.FirstOrDefault() : wd.Value);
            }
            return dt;
        }

        /// <summary>
        /// 取得查询条件中的指定股票代码。
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static string GetStockCode(this WdEncodeQueryCondition condition)
        {
            string code = null;
            // Reads the first STOCK_CODE filter in Where only; WhereOr is not searched, unlike
            // GetStockCodes.
            var wd = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.STOCK_CODE);
            if (wd != null)
            {
                // Value must be non-null when a STOCK_CODE filter exists, since ToString is called
                // on it directly.
                code = wd.Value.ToString();
            }
            return code;
        }

        /// <summary>
        /// 取得查询条件中的指定报表类型
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static string GetQuerySingleMergeType(this WdEncodeQueryCondition condition)
        {
            string code = null;
            var wd = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.STATEMENT_TYPE_CODE);
            if (wd != null)
            {
                code = wd.Value.ToString();
            }
            return code;
        }

        /// <summary>
        /// 当前查询条件中查询股票列表
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<string> GetStockCodes(this WdEncodeQueryCondition condition)
        {
            // Gathers codes from the first STOCK_CODE filter in Where and then adds every equality
            // STOCK_CODE filter in WhereOr.
            IEnumerable<object> items = null;
            var wd = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.STOCK_CODE);
            if (wd != null)
            {
                // Isd and In filters may hold a list or a comma-separated string; any other State
                // is read as one value.
                if (wd.State == WdWhereOptions.WhereOption7Isd || wd.State == WdWhereOptions.WhereOption8InConstant)
                {
                    items = (wd.Value as IEnumerable<object>);
                    if (items == null)
                    {
                        // A string value is split on commas and loses its single and double
                        // quotes, so "'A','B'" gives A and B; entries are not trimmed here, unlike
                        // SplitValueList.
                        items = wd.Value.ToString().Split(",").Select(it => it.Replace("'", "").Replace("\"", "")).ToArray();
                    }
                }
                else
                {
                    items = new List<object>() { wd.Value };
                }
            }

            // Each item becomes a string through ToString, whatever type it was stored as.
            var result = items?.Select(it => it.ToString()).ToList();
            // Only equality filters in WhereOr add codes; IN or other filters there are ignored.
            var orc = condition.WhereOr?.Where(it => it.Encode == WdEncodeConstant.STOCK_CODE && it.State == WdWhereOptions.WhereOption1Eq).ToList();
            // With no matching filters the result is an empty list, never null.
            result ??= new List<string>();
            if (orc != null && orc.Any())
            {
                result.AddRange(orc.Select(it => it.Value.ToString()));
            }
            return result;
        }

        /// <summary>
        /// 当前查询条件中查询报表类型列表
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<string> GetMergeTypes(this WdEncodeQueryCondition condition)
        {
            // Same reading rules as GetStockCodes for STATEMENT_TYPE_CODE, except that null values
            // and null list items are passed through as null instead of throwing.
            List<string> items = null;
            var wd = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.STATEMENT_TYPE_CODE);
            if (wd != null)
            {
                if (wd.State == WdWhereOptions.WhereOption7Isd || wd.State == WdWhereOptions.WhereOption8InConstant)
                {
                    // The ?. makes a non-list value give null, which sends it to the comma-split
                    // branch below.
                    items = (wd.Value as IEnumerable<object>)?.Select(it => it?.ToString()).ToList();
                    if (items == null)
                    {
                        items = wd.Value.ToString().Split(",").Select(it => it.Replace("'", "").Replace("\"", "")).ToList();
                    }
                }
                else
                {
                    // A null Value gives a one-item list holding null, not an empty list.
                    items = new List<string>() { wd.Value?.ToString() };
                }
            }

            // Items are already strings, so this step only makes a new list with the same
            // contents.
            var result = items?.Select(it => it?.ToString()).ToList();
            var orc = condition.WhereOr?.Where(it => it.Encode == WdEncodeConstant.STATEMENT_TYPE_CODE && it.State == WdWhereOptions.WhereOption1Eq).ToList();
            result ??= new List<string>();
            if (orc != null && orc.Any())
            {
                result.AddRange(orc.Select(it => it.Value.ToString()));
            }
            return result;
        }

        /// <summary>
        /// 返回查询条件中报告期
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<DateTime> GetReportDates(this WdEncodeQueryCondition condition)
        {
            IEnumerable<object> items = null;
            // Same reading rules as GetStockCodes, with each item converted to DateTime at the
            // end.
            var wd = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.REPORT_DATE);
            if (wd != null)
            {
                if (wd.State == WdWhereOptions.WhereOption7Isd || wd.State == WdWhereOptions.WhereOption8InConstant)
                {
                    var inItems = wd.Value as IEnumerable<object>;
                    if (inItems != null)
                    {
                        items = inItems;
                    }
                    else
                    {
                        // A text such as "2023-12-31,2022-12-31" gives two entries, converted to
                        // two dates below.
                        items = wd.Value.ToString().Split(",").Select(it => it.Replace("'", "").Replace("\"", "")).ToList();
                    }
                }
                else
                {
                    // A non-list value is turned into text first; a null Value becomes a null
                    // item, which Convert.ToDateTime turns into default(DateTime).
                    items = new List<object>() { wd.Value?.ToString() };
                }
            }

            // Convert.ToDateTime throws on text it cannot parse as a date, so every value must be
            // a date or date text.
            var result = items?.Select(it => Convert.ToDateTime(it)).ToList();
            var orc = condition.WhereOr?.Where(it => it.Encode == WdEncodeConstant.REPORT_DATE && it.State == WdWhereOptions.WhereOption1Eq).ToList();
            result ??= new List<DateTime>();
            if (orc != null && orc.Any())
            {
                // Equality REPORT_DATE filters in WhereOr are added after the Where dates, in
                // their list order.
                result.AddRange(orc.Select(it => Convert.ToDateTime(it.Value)));
            }
            return result;
        }

        /// <summary>
        /// 返回查询条件中报告期的描述
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static string TQDescribe(this WdEncodeQueryCondition condition)
        {
            // Unlike most readers in this class, this method checks its inputs and throws
            // ArgumentNullException instead of failing inside LINQ.
            if (condition == null)
            {
                throw new ArgumentNullException(nameof(condition));
            }

            if (condition.Where == null)
            {
                throw new ArgumentNullException(nameof(condition.Where));
            }

            StringBuilder stringBuilder = new StringBuilder();

            // Only REPORT_DATE filters give output; every other filter in Where is skipped, so a
            // condition without one gives an empty string.
            foreach (var item in condition.Where)
            {
                //取得期数查询
                if (item.Encode == WdEncodeConstant.REPORT_DATE)
                {
                    if (item.Eval != null)
                    {
                        foreach (var eval in item.Eval)
                        {
                            // Year and year-only offsets are both written as T, and quarter
                            // offsets as Q; for example offsets -1 year and 0 quarter give
                            // "[T-1][Q0]". Other eval options add nothing.
                            switch (eval.EvalOption)
                            {
                                case WdEvalOptions.EvalOption1Year:
                                    stringBuilder.Append(string.Format("[T{0}]", eval.Value));
                                    break;
                                case WdEvalOptions.EvalOption2Quarter:
                                    stringBuilder.Append(string.Format("[Q{0}]", eval.Value));
                                    break;
                                case WdEvalOptions.EvalOption3OnlyNeedYear:
                                    stringBuilder.Append(string.Format("[T{0}]", eval.Value));
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // A REPORT_DATE filter with no Eval list is described as the current
                        // period, "[T0][Q0]".
                        stringBuilder.Append("[T0][Q0]");
                    }
                }
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// 返回完整的查询条件sql
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static string ConditionSelectSql(this WdEncodeQueryCondition condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException(nameof(condition));
            }

            // The text starts with an always-true " 1 = 1 " so that each AND clause from Where can
            // be appended with its own leading AND.
            StringBuilder stringBuilder = new StringBuilder(" 1 = 1 ");
            //& 组 AND
            stringBuilder.Append(ConditionSql(condition.Where, WdConditionOptions.ConditionOption1And));
            //| 组 OR
            var whereOr = ConditionSql(condition.WhereOr, WdConditionOptions.ConditionOption2Or);
            // The OR clauses are wrapped in parentheses so that they bind as one unit against the
            // AND clauses before them; for example two equality filters give " AND ( x = '1'  OR
            // y = '2' ) ".
            if (whereOr.Length > 0)
            {
                stringBuilder.Append(" AND (" + whereOr + " ) ");
            }
            //| 单条之间用 OR，组之间 AND
            var groups = condition.WhereOrArrayAnd?.Select(item => ConditionSql(item, WdConditionOptions.ConditionOption2Or)).Where(item => item.Length > 0).ToList();
            if (groups != null && groups.Any())
            {
                // Each group's items are joined by OR and the groups by AND; that whole block is
                // joined with OR when Where or WhereOr added text, and with AND when the text is
                // still only " 1 = 1 ". WhereAndArrayOr is not written.
                stringBuilder.Append((stringBuilder.Length > " 1 = 1 ".Length ? " OR (" : " AND (") + string.Join(" AND ", groups.Select(item => " (" + item + " ) ")) + " ) ");
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Turns one list of filters into SQL text, with each filter's Encode used as the column
        /// name as given and its value quoted through EscapeSqlValue. A null list gives an empty
        /// string.
        /// </summary>
        public static string ConditionSql(List<WdQueryWhere> where, WdConditionOptions conditionOption)
        {
            if (where != null)
            {
                StringBuilder strEval = new StringBuilder();
                foreach (var item in where)
                {
                    var opera = "";
                    // In AND mode every clause, the first included, starts with AND, so the result
                    // needs something before it, such as the " 1 = 1 " in ConditionSelectSql.
                    switch (conditionOption)
                    {
                        case WdConditionOptions.ConditionOption1And:
                            opera = "AND";
                            break;
                        case WdConditionOptions.ConditionOption2Or:
                            // In OR mode the first clause has no operator and later ones start
                            // with OR, so the result can be wrapped in parentheses as it is.
                            // Filters whose State matches no case add nothing but do not shift
                            // this, since it checks the text length.
                            opera = strEval.Length == 0 ? "" : "OR";
                            break;
                        default:
                            break;
                    }

                    switch (item.State)
                    {
                        case WdWhereOptions.WhereOption1Eq:
                            // A null value, or the text null or NULL, becomes IS NULL, because =
                            // NULL does not match in SQL.
                            if (item.Value == null || item.Value.ToString() == "null" || item.Value.ToString() == "NULL")
                            {
                                strEval.Append(" " + opera + " " + item.Encode + " IS NULL ");
                            }
                            else
                            {
                                strEval.Append($" {opera} {item.Encode} = '{EscapeSqlValue(item.Value)}' ");
                            }
                            break;
                        case WdWhereOptions.WhereOption10NotEq:
                            if (item.Value == null || item.Value.ToString() == "null" || item.Value.ToString() == "NULL")
                            {
                                strEval.Append(" " + opera + " " + item.Encode + " IS NOT NULL ");
                            }
                            else
                            {
                                strEval.Append($" {opera} {item.Encode} != '{EscapeSqlValue(item.Value)}' ");
                            }
                            break;
                        case WdWhereOptions.WhereOption2Ct:
                            // Contains matching puts % on both sides of the escaped value; % and _
                            // inside the value are not escaped and still act as wildcards.
                            strEval.Append($" {opera} {item.Encode} LIKE '%{EscapeSqlValue(item.Value)}%' ");
                            break;
                        case WdWhereOptions.WhereOption11NotCt:
                                strEval.Append($" {opera} {item.Encode} NOT LIKE '%{EscapeSqlValue(item.Value)}%' ");
                                break;
                        case WdWhereOptions.WhereOption3Gt:
                            strEval.Append($" {opera} {item.Encode} > '{EscapeSqlValue(item.Value)}' ");
                            break;
                        case WdWhereOptions.WhereOption4Ge:
                            strEval.Append($" {opera} {item.Encode} >= '{EscapeSqlValue(item.Value)}' ");
                            break;
                        case WdWhereOptions.WhereOption5Lt:
                            strEval.Append($" {opera} {item.Encode} < '{EscapeSqlValue(item.Value)}' ");
                            break;
                        case WdWhereOptions.WhereOption6Le:
                            strEval.Append($" {opera} {item.Encode} <= '{EscapeSqlValue(item.Value)}' ");
                            break;
                        case WdWhereOptions.WhereOption7Isd://原始数据_数据值 为字符串，中间使用 , 分割
                            // find_in_set needs one comma-separated text, so the list or comma
                            // string is rebuilt as "a,b" and escaped as a whole.
                            strEval.Append($" {opera} find_in_set({item.Encode}, '{EscapeSqlValue(string.Join(",", SplitValueList(item.Value)))}')");
                            break;
                        case WdWhereOptions.WhereOption8InConstant:
                            if (item.Value != null)
                            {
                                // A list value gets each item quoted on its own; any other value
                                // is split on commas by SplitValueList.
                                var inValues = item.Value as IEnumerable<object>;
                                if (inValues != null)
                                {
                                    // An empty list gives IN (NULL) through DefaultIfEmpty, so the
                                    // clause matches no row rather than being empty parentheses.
                                    strEval.Append(" " + opera + " " + item.Encode + " IN (" + string.Join(",", inValues.Select(it => string.Format("'{0}'", EscapeSqlValue(it))).DefaultIfEmpty("NULL")) + ")");
                                }
                                else
                                {
                                    // For text values, "A, 'B'" gives IN ('A','B') after trimming
                                    // and quote removal; a null Value skips this filter entirely.
                                    strEval.Append(" " + opera + " " + item.Encode + " IN (" + string.Join(",", SplitValueList(item.Value).Select(it => string.Format("'{0}'", EscapeSqlValue(it)))) + ")");
                                }
                            }

                            break;
                        case WdWhereOptions.WhereOption9NotInConstant:
                            if (item.Value != null)
                            {
                                var inValues = item.Value as IEnumerable<object>;
                                if (inValues != null)
                                {
                                    // Same as IN, but an empty list is not replaced with NULL
                                    // here.
                                    strEval.Append(" " + opera + " " + item.Encode + " NOT IN (" + string.Join(",", inValues.Select(it => string.Format("'{0}'", EscapeSqlValue(it)))) + ")");
                                }
                                else
                                {
                                    strEval.Append(" " + opera + " " + item.Encode + " NOT IN (" + string.Join(",", SplitValueList(item.Value).Select(it => string.Format("'{0}'", EscapeSqlValue(it)))) + ")");
                                }
                            }

                            break;
                        default:
                            break;
                    }

                }
                // Each clause carries its own leading space, so callers can append the result
                // without adding separators.
                return strEval.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 转义放入单引号内的值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(object value)
        {
            // Backslashes are doubled and single quotes doubled, so a'b\c becomes a''b\\c; a null
            // value gives null, which shows up as '' inside the interpolated clauses.
            return value?.ToString().Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// 拆分以 , 分割的值列表
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static List<string> SplitValueList(object value)
        {
            // A list is returned item by item without trimming or quote removal.
            if (value is IEnumerable<object> values)
            {
                return values.Select(it => it?.ToString()).ToList();
            }
            // Text is split on commas and each part is trimmed and stripped of quotes; a null
            // value gives an empty list instead of throwing.
            return value?.ToString().Split(",").Select(it => it.Trim().Replace("'", "").Replace("\"", "")).ToList() ?? new List<string>();
        }

        /// <summary>
        /// 获取所有编码，去重
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<string> GetAllEncodes(this WdEncodeQueryCondition condition)
        {
            List<string> conditionEncodeList = new List<string>();

            // List is added without a null check, so it must be non-null here, since AddRange
            // throws on null.
            conditionEncodeList.AddRange(condition.List);

            if (condition.Where != null)
            {
                conditionEncodeList.AddRange(condition.Where.Select(it => it.Encode).ToList());
            }
            if (condition.WhereOr != null)
            {
                conditionEncodeList.AddRange(condition.WhereOr.Select(it => it.Encode).ToList());
            }
            if (condition.WhereOrArrayAnd != null)
            {
                foreach (var wheres in condition.WhereOrArrayAnd)
                {
                    if (wheres != null)
                    {
                        conditionEncodeList.AddRange(wheres.Select(it => it.Encode).ToList());
                    }
                }
            }
            if (condition.WhereAndArrayOr != null)
            {
                foreach (var wheres in condition.WhereAndArrayOr)
                {
                    if (wheres != null)
                    {
                        conditionEncodeList.AddRange(wheres.Select(it => it.Encode).ToList());
                    }
                }
            }
            // Encodes from List come first, then Where, WhereOr and the nested groups, and
            // Distinct keeps the first occurrence of each.
            return conditionEncodeList.Distinct().ToList();
        }

        /// <summary>
        /// 兼容旧报告类型
        /// </summary>
        /// <param name="condition"></param>
        public static void CompatibleOldReportType(this WdEncodeQueryCondition condition)
        {
            if (condition.Where != null)
            {
                // Only STATEMENT_TYPE_CODE filters are passed on, and ReportTypeValueHandle
                // changes those same objects, so the change shows in the condition.
                List<WdQueryWhere> reportTypes = condition.Where.Where(e => e.Encode == WdEncodeConstant.STATEMENT_TYPE_CODE).ToList();//报表类型
                ReportTypeValueHandle(reportTypes);
            }
            if (condition.WhereOr != null)
            {
                List<WdQueryWhere> reportTypes = condition.WhereOr.Where(e => e.Encode == WdEncodeConstant.STATEMENT_TYPE_CODE).ToList();//报表类型
                ReportTypeValueHandle(reportTypes);
            }
            if (condition.WhereOrArrayAnd != null)
            {
                // WhereAndArrayOr is not mapped here, and a null inner group would throw.
                foreach (List<WdQueryWhere> whs in condition.WhereOrArrayAnd)
                {
                    List<WdQueryWhere> reportTypes = whs.Where(e => e.Encode == WdEncodeConstant.STATEMENT_TYPE_CODE).ToList();//报表类型
                    ReportTypeValueHandle(reportTypes);
                }
            }
        }

        /// <summary>
        /// Renames the four legacy statement type labels to their current labels in place; any
        /// other value, and a null value, is left unchanged.
        /// </summary>
        private static void ReportTypeValueHandle(List<WdQueryWhere> reportTypeWheres)
        {
            foreach (var reportTypeWhere in reportTypeWheres)
            {
                if (reportTypeWhere.Value != null)
                {
                    var val = reportTypeWhere.Value.ToString();
                    // The comparison uses ToString, so only a single text value matches; a list
                    // value does not equal any label and stays as it is.
                    if (val == "合并本期")
                    {
                        reportTypeWhere.Value = "合并报表";
                    }
                    else if (val == "合并上期")
                    {
                        reportTypeWhere.Value = "合并报表（调整）";
                    }
                    else if (val == "母公司本期")
                    {
                        reportTypeWhere.Value = "母公司报表";
                    }
                    else if (val == "母公司上期")
                    {
                        reportTypeWhere.Value = "母公司报表(调整)";
                    }
                }
            }
        }
    }
}

/*
 * Extension methods that read, fill in, copy and render the filters of a WdEncodeQueryCondition,
 * which keeps them in three groups: Where (AND), WhereOr (OR) and WhereOrArrayAnd (a list of OR
 * groups). The Check* methods add a default filter for stock code, statement type or report date
 * when the caller has none, and the Get* methods read those filters back as single values or
 * lists. ConditionSelectSql turns the three groups into one SQL WHERE expression through
 * ConditionSql, which quotes column names with backticks and escapes each value. QueryStockNames
 * builds a second condition from the stock codes and runs it with QueryData. CopyEvalParamValue
 * and EvalParamValue pass a reference time to the filters' parameter evaluation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Constant;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension
{
   
    public static class WdEncodeQueryConditionExtension
    {


        /// <summary>
        /// 替换参数的值
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        public static WdEncodeQueryCondition CopyEvalParamValue(this WdEncodeQueryCondition condition, DateTime t)
        {
            // The JSON round trip builds a separate object graph, so evaluating parameters on c
            // leaves the caller's condition as it was; the condition can then be reused for other
            // times.
            WdEncodeQueryCondition c = JObject.FromObject(condition).ToObject<WdEncodeQueryCondition>();
            if (c.Where != null)
            {
                // Each filter list is handed to EvalParamValues with the same reference time t, so
                // all filters resolve against one moment.
                c.Where.EvalParamValues(t);
            }
            else
            {
                // A missing list becomes an empty one, so the returned copy never has null groups
                // and callers can iterate it or Add to it without checks. EvalParamValue below
                // leaves null groups as null.
                c.Where = new List<WdQueryWhere>()
                {
                };
            }

            if (c.WhereOr != null)
            {
                c.WhereOr.EvalParamValues(t);
            }
            else
            {
                c.WhereOr = new List<WdQueryWhere>()
                {
                };
            }

            if (c.WhereOrArrayAnd != null)
            {
                // The nested groups use the list-of-lists variant, which handles each inner OR
                // group.
                c.WhereOrArrayAnd.EvalParamValuesList(t);
            }
            else
            {
                c.WhereOrArrayAnd = new List<List<WdQueryWhere>>()
                {
                };
            }


            return c;
        }

        /// <summary>
        /// copy实体
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static WdEncodeQueryCondition Copy(this WdEncodeQueryCondition condition)
        {            return JObject.FromObject(condition).ToObject<WdEncodeQueryCondition>();
        }

        /// <summary>
        /// 替换参数的值
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        public static WdEncodeQueryCondition EvalParamValue(this WdEncodeQueryCondition condition, DateTime t)
        {
            // Unlike CopyEvalParamValue, this works on the caller's instance in place and returns
            // that same object; null groups are skipped and stay null.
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
        /// 检查股票代码编码是否设置
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="stockCodes"></param>
        public static void CheckSotckCode(this WdEncodeQueryCondition condition, List<string> stockCodes)
        {
            // Where must not be null, as FirstOrDefault throws on a null source. If a STOCK_CODE
            // filter already exists it is kept as is, even when its value differs from stockCodes.
            var item = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.STOCK_CODE);
            if (item == null && stockCodes.Any() == true)
            {
                item = new WdQueryWhere()
                {
                    Encode = WdEncodeConstant.STOCK_CODE
                };
                // Several codes give one IN filter whose Value is the stockCodes list itself, so
                // later changes to that list show in the filter. One code, such as ["600000"],
                // gives an Eq filter with the plain string "600000".
                if (stockCodes.Count > 1)
                {
                    item.State = WdWhereOptions.WhereOption8InConstant;
                    item.Value = stockCodes;
                }
                else
                {
                    item.State = WdWhereOptions.WhereOption1Eq;
                    item.Value = stockCodes.FirstOrDefault();
                }

                condition.Where.Add(item);
            }
        }


        /// <summary>
        /// 检查股票类型编码是否设置
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="mergeTypes"></param>
        public static void CheckMergeType(this WdEncodeQueryCondition condition, List<string> mergeTypes)
        {
            // Same rule as CheckSotckCode, applied to the STATEMENT_TYPE filter: an existing
            // filter wins, an empty mergeTypes adds nothing, and a single type gives Eq with a
            // string.
            var item = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.STATEMENT_TYPE);
            if (item == null && mergeTypes.Any() == true)
            {
                item = new WdQueryWhere()
                {
                    Encode = WdEncodeConstant.STATEMENT_TYPE
                };
                if (mergeTypes.Count > 1)
                {
                    item.State = WdWhereOptions.WhereOption8InConstant;
                    item.Value = mergeTypes;
                }
                else
                {
                    item.State = WdWhereOptions.WhereOption1Eq;
                    item.Value = mergeTypes.FirstOrDefault();
                }

                condition.Where.Add(item);
            }
        }


        /// <summary>
        /// 检查报告日期是否设置
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="dates"></param>
        public static void CheckReportDate(this WdEncodeQueryCondition condition, List<DateTime> dates)
        {
            // Dates are handled in three cases: no filter and some dates adds a new one, an
            // existing filter with some dates is rewritten, and an empty dates list changes
            // nothing.
            var item = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.REPORT_DATE);
            if (item == null && dates.Any() == true)
            {
                item = new WdQueryWhere()
                {
                    Encode = WdEncodeConstant.REPORT_DATE
                };
                if (dates.Count > 1)
                {
                    item.State = WdWhereOptions.WhereOption8InConstant;
                    List<object> itemvals = new List<object>();
                    foreach (DateTime i in dates)
                    {
                        // The copy is taken before Value is set, so it starts from the bare
                        // encode, which evaluates to nothing: the date itself is used then.
                        WdQueryWhere item1 = item.Copy();
                        // Example: dates 2023-03-31 and 2023-06-30 with no evaluation result give
                        // Value ["2023-03-31", "2023-06-30"] as strings in that order.
                        itemvals.Add(item1.EvalReportDate(i) ?? i.ToString("yyyy-MM-dd"));
                    }

                    item.Value = itemvals;
                }
                else
                {
                    item.State = WdWhereOptions.WhereOption1Eq;
                    WdQueryWhere item1 = item.Copy();
                    // One date gives an Eq filter holding one string rather than a one-item list.
                    item.Value = item1.EvalReportDate(dates.FirstOrDefault()) ?? dates.FirstOrDefault().ToString("yyyy-MM-dd");
                }

                condition.Where.Add(item);
            }
            else if (item != null && dates.Any() == true)
            {
                //如果原本就有
                item.State = WdWhereOptions.WhereOption8InConstant;
                List<object> itemvals = new List<object>();
                foreach (DateTime i in dates)
                {
                    // Each date is evaluated on its own copy, so the Eval settings of the existing
                    // filter are applied to every date without being changed by earlier passes.
                    // Here even a single date gives an IN list, and the result of EvalReportDate
                    // is stored with no fallback to the plain date.
                    WdQueryWhere item1 = item.Copy();
                    itemvals.Add(item1.EvalReportDate(i));
                }

                item.Value = itemvals;
            }
        }

        /// <summary>
        /// 拿第一个编码
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static string FirstEncode(this WdEncodeQueryCondition condition)
        {
            // Returns the first output encode in List, or null when List is null or empty.
            if (condition.List != null && condition.List.Any() == true)
            {
                return condition.List.First();
            }

            return null;
        }

        /// <summary>
        /// 拿条件设计的编码
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<string> GetConditionEncodeList(this WdEncodeQueryCondition condition)
        {
            // Output columns in List are not included; only encodes used by filters are gathered,
            // each returned once.
            List<string> items = new List<string>();

            if (condition.Where != null && condition.Where.Any() == true)
            {
                items.AddRange(condition.Where.Select(it => it.Encode).Distinct().ToList());
            }

            if (condition.WhereOr != null && condition.WhereOr.Any() == true)
            {
                items.AddRange(condition.WhereOr.Select(it => it.Encode).Distinct().ToList());
            }

            if (condition.WhereOrArrayAnd != null && condition.WhereOrArrayAnd.Any() == true)
            {
                foreach (List<WdQueryWhere> it in condition.WhereOrArrayAnd)
                {
                    items.AddRange(it.Select(it => it.Encode).Distinct().ToList());
                }
            }

            return items.Distinct().ToList();
        }


        /// <summary>
        /// 拿条件的财报时间
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static DateTime GetReportPeriod(this WdEncodeQueryCondition condition)
        {
            DateTime resultPeriod = default(DateTime);
            // Only Where is searched; report dates in WhereOr are read by GetReportDates but not
            // here.
            var reportDate = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.REPORT_DATE);
            if (reportDate != null)
            {
                // An IN list gives its first date. With no filter the result is
                // DateTime.MinValue.
                resultPeriod = Convert.ToDateTime(reportDate.Value is IEnumerable<object> dates ? dates.FirstOrDefault() : reportDate.Value);
            }

            return resultPeriod;
        }

        /// <summary>
        /// 拿股票代码编码
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static string GetStockCode(this WdEncodeQueryCondition condition)
        {
            string resultStock = null;
            // Only the first STOCK_CODE filter in Where is read, and its Value is returned through
            // ToString with no splitting; GetStockCodes is the one that expands list values. Where
            // must be non-null.
            var stockWhere = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.STOCK_CODE);
            if (stockWhere != null)
            {
                resultStock = stockWhere.Value.ToString();
            }

            return resultStock;
        }


        /// <summary>
        /// 拿合并报表类型
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static string GetQuerySingleMergeType(this WdEncodeQueryCondition condition)
        {
            string result = null;
            var mergeTypeWhere = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.STATEMENT_TYPE);
            if (mergeTypeWhere != null)
            {
                result = mergeTypeWhere.Value.ToString();
            }

            return result;
        }

        /// <summary>
        /// 拿股票代码集合
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<string> GetStockCodes(this WdEncodeQueryCondition condition)
        {
            IEnumerable<object> values = null;
            var stockWhere = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.STOCK_CODE);

            if (stockWhere != null)
            {
                // Isd and IN filters both hold several codes, either as a list or as one
                // comma-separated string, so they are read the same way.
                if (stockWhere.State == WdWhereOptions.WhereOption7Isd ||
                    stockWhere.State == WdWhereOptions.WhereOption8InConstant)
                {
                    values = stockWhere.Value as IEnumerable<object>;
                    if (values == null)
                    {
                        // A string value is split on commas and its quotes removed but not its
                        // spaces: "'600000','000001'" gives 600000 and 000001, while "'a', 'b'"
                        // gives "a" and " b".
                        values = stockWhere.Value.ToString().Split(",").Select(it => it.Replace("'", "").Replace("\"", "")).ToArray();
                    }
                }
                else
                {
                    // Any other state holds one code, so it is wrapped in a one-item list.
                    values = new List<object>() {stockWhere.Value};
                }
            }

            List<string> result = values?.Select(it => it.ToString())?.ToList();

            // WhereOr Eq filters on STOCK_CODE are appended after the Where codes, with no
            // duplicate removal: Where IN [a, b] plus WhereOr Eq c gives [a, b, c]. With no filter
            // at all the result is an empty list, never null.
            var inFirst = condition.WhereOr?.Where(it => it.Encode == WdEncodeConstant.STOCK_CODE && it.State== WdWhereOptions.WhereOption1Eq).ToList();
            if (result == null)
                result = new List<string>();
            if (inFirst != null && inFirst.Any())
            {
                result.AddRange(inFirst.Select(it => it.Value.ToString()));
            }

            return result;
        }

        /// <summary>
        /// 拿合并类型集合
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<string> GetMergeTypes(this WdEncodeQueryCondition condition)
        {
            List<string> values = null;
            // Same reading rules as GetStockCodes, applied to STATEMENT_TYPE, except that null
            // list items and a null single value are kept as null entries.
            var mergeTypeWhere = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.STATEMENT_TYPE);

            if (mergeTypeWhere != null)
            {
                if (mergeTypeWhere.State == WdWhereOptions.WhereOption7Isd ||
                    mergeTypeWhere.State == WdWhereOptions.WhereOption8InConstant)
                {
                    // Any list, such as a JArray after deserialization, gives its items; only a
                    // comma string is split.
                    values = mergeTypeWhere.Value is IEnumerable<object> list ? list.Select(it => it?.ToString()).ToList() : null;
                    if (values == null)
                    {
                        values = mergeTypeWhere.Value.ToString().Split(",").Select(it => it.Replace("'", "").Replace("\"", "")).ToList();
                    }
                }
                else
                {
                    // A null single value gives a list holding one null, which is kept.
                    values = new List<string>() {mergeTypeWhere.Value?.ToString()};
                }
            }

            List<string> result = values?.Select(it => it?.ToString())?.ToList();
            // Eq filters on STATEMENT_TYPE in WhereOr are added after the Where values; other
            // states in WhereOr are ignored.
            var inFirst = condition.WhereOr?.Where(it => it.Encode == WdEncodeConstant.STATEMENT_TYPE && it.State== WdWhereOptions.WhereOption1Eq).ToList();
            if (result == null)
                result = new List<string>();
            if (inFirst != null && inFirst.Any())
            {
                result.AddRange(inFirst.Select(it => it.Value.ToString()));
            }
            return result;
        }


        /// <summary>
        /// 拿报告日期集合
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<DateTime> GetReportDates(this WdEncodeQueryCondition condition)
        {
            IEnumerable<object> values = null;
            // Same reading rules as GetStockCodes, but each value is converted to a DateTime at
            // the end.
            var reportDate = condition.Where.FirstOrDefault(it => it.Encode == WdEncodeConstant.REPORT_DATE);

            if (reportDate != null)
            {
                if (reportDate.State == WdWhereOptions.WhereOption7Isd ||
                    reportDate.State == WdWhereOptions.WhereOption8InConstant)
                {
                    // List items are kept as objects and converted one by one, so strings such as
                    // "2023-12-31" and date values both work.
                    IEnumerable<object> v = reportDate.Value as IEnumerable<object>;
                    if (v != null)
                    {
                        values = v;
                    }
                    else
                    {
                        values = reportDate.Value.ToString().Split(",").Select(it => it.Replace("'", "").Replace("\"", "")).ToList();
                    }
                }
                else
                {
                    // A null single value gives a one-item list holding null, which
                    // Convert.ToDateTime turns into DateTime.MinValue.
                    values = new List<object>() {reportDate.Value?.ToString()};
                }
            }

            // Any item that is not a date string or value makes Convert.ToDateTime throw, so one
            // bad entry fails the whole call.
            List<DateTime> result = values?.Select(it => Convert.ToDateTime(it))?.ToList();

            // As with stock codes, WhereOr Eq report dates are appended after the Where dates.
            var inFirst = condition.WhereOr?.Where(it => it.Encode == WdEncodeConstant.REPORT_DATE && it.State== WdWhereOptions.WhereOption1Eq).ToList();
            if (result == null)
                result = new List<DateTime>();
            if (inFirst != null && inFirst.Any())
            {
                result.AddRange(inFirst.Select(it => Convert.ToDateTime(it.Value)));
            }

            return result;
        }
        
        /// <summary>
        /// 根据条件拿股票代码列表
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static async Task<List<WdStock>> QueryStockNames(this WdEncodeQueryCondition condition)
        {

            // A new condition asks only for the code and name columns, filtered by IN on every
            // code that GetStockCodes finds, including WhereOr Eq codes. It requests one page,
            // Current 0 with Psize 10000; the original condition is not changed.
            WdEncodeQueryCondition queryCondition = new WdEncodeQueryCondition()
                {List = new List<string>() {WdEncodeConstant.STOCK_CODE,WdEncodeConstant.STOCK_NAME},
                    Where = new List<WdQueryWhere>()
                {
                    new WdQueryWhere()
                    {
                        Encode = WdEncodeConstant.STOCK_CODE,State = WdWhereOptions.WhereOption8InConstant,Value= condition.GetStockCodes()
                    }
                }
                ,Current = 0,Psize = 10000};
            var results = await queryCondition.QueryData();


            List<WdStock> stocks=new List<WdStock>();
            // Each returned row becomes one WdStock in row order. A missing key leaves that
            // property null, and a row with neither key still adds an empty entry.
            foreach (var item in results)
            {
                WdStock stock = new WdStock();
                if (item.ContainsKey(WdEncodeConstant.STOCK_NAME))
                {
                    stock.StockName = item[WdEncodeConstant.STOCK_NAME]?.ToString();
                }
                if (item.ContainsKey(WdEncodeConstant.STOCK_CODE))
                {
                    stock.StockCode = item[WdEncodeConstant.STOCK_CODE]?.ToString();
                }
                stocks.Add(stock);
            }

            return stocks;
        }

        /// <summary>
        /// 拿语言描述
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static string TQDescribe(this WdEncodeQueryCondition condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException(nameof(condition));
            }

            if (condition.Where == null)
            {
                throw new ArgumentNullException(nameof(condition.Where));
            }

            StringBuilder sb = new StringBuilder();
            // Only REPORT_DATE filters add text; all other encodes are skipped. Several
            // report-date filters are concatenated in Where order.
            foreach (var x in condition.Where)
            {
                if (x.Encode == WdEncodeConstant.REPORT_DATE)
                {
                    if (x.Eval != null)
                    {
                        foreach (var eval in x.Eval)
                        {
                            // Year and year-only both give a T tag and quarter gives a Q tag, so
                            // Eval values -1 (year) and 4 (quarter) give "[T-1][Q4]". Any other
                            // option adds nothing, and a filter with no Eval gives "[T0][Q0]".
                            switch (eval.EvalOption)
                            {
                                case WdEvalOptions.EvalOption1Year:
                                    sb.Append($"[T{eval.Value}]");
                                    break;
                                case WdEvalOptions.EvalOption2Quarter:
                                    sb.Append($"[Q{eval.Value}]");
                                    break;
                                case WdEvalOptions.EvalOption3OnlyNeedYear:
                                    sb.Append($"[T{eval.Value}]");
                                    break;
                            }
                        }
                    }
                    else
                    {
                        sb.Append("[T0][Q0]");
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// 拿语言描述
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static string ConditionSelectSql(this WdEncodeQueryCondition condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException(nameof(condition));
            }

            // The always-true seed lets every later fragment start with its own connector, and an
            // empty condition still yields a valid expression that matches all rows.
            StringBuilder sb = new StringBuilder(" 1 = 1 ");
            

            // Every Where entry starts with AND, so one Eq filter gives " 1 = 1  AND `a` = 'x' ".
            sb.Append(ConditionSql(condition.Where, WdConditionOptions.ConditionOption1And));

            // A list or group that writes nothing is left out, as an empty ( ) is not valid SQL.
            var whereOr = ConditionSql(condition.WhereOr, WdConditionOptions.ConditionOption2Or);
            if (whereOr.Length > 0)
            {
                sb.Append(" AND (" + whereOr + " ) ");
            }

            // Each inner group is joined with OR on its own, and groups that write nothing are
            // dropped; a null WhereOrArrayAnd gives null and adds nothing.
            var groups = condition.WhereOrArrayAnd?.Select(x => ConditionSql(x, WdConditionOptions.ConditionOption2Or)).Where(x => x.Length > 0).ToList();
            if (groups != null && groups.Any())
            {
                // As the resolver writes it: OR ( (a OR b) AND (c) ), or AND ( ... ) when no
                // clause comes before it, as "1 = 1 OR" would pass every row.
                sb.Append((sb.Length > " 1 = 1 ".Length ? " OR (" : " AND (") + string.Join(" AND ", groups.Select(x => " (" + x + " ) ")) + " ) ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds the fragment for one filter list, with each written entry starting with its
        /// connector; a null list gives an empty string. Under AND the first entry also starts with
        /// AND, so the fragment needs an expression before it, such as the seed in
        /// ConditionSelectSql.
        /// </summary>
        public static string ConditionSql(List<WdQueryWhere> where, WdConditionOptions conditionOption)
        {
            string result;

            if (where != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (var x in where)
                {
                    string connectBolean = "";
                    switch (conditionOption)
                    {
                        case WdConditionOptions.ConditionOption1And:
                            connectBolean = "AND";
                            break;
                        case WdConditionOptions.ConditionOption2Or:
                            // Under OR the first entry written gets no connector, so the
                            // bracketed group reads "(x OR y)" even when an entry before it
                            // wrote nothing.
                            connectBolean = sb.Length == 0 ? "" : "OR" ;
                            break;
                    }

                    // The encode is used as the column name, quoted so that it cannot end the
                    // identifier.
                    string column = QuoteIdentifier(x.Encode);

                    switch (x.State)
                    {
                        case WdWhereOptions.WhereOption1Eq:

                            // A null Value and the words "null" or "not null" become IS tests
                            // written without quotes, so Value "not null" writes `col` is not
                            // null. Any other value becomes an escaped string literal.
                            if (x.Value == null)
                            {
                                sb.Append(" " + connectBolean + " " + column + " is null ");
                            }
                            else if (x.Value?.ToString() == "null" || x.Value?.ToString() == "not null")
                            {
                                sb.Append($" {connectBolean} {column} is {x.Value} ");
                            }
                            else
                            {
                                sb.Append($" {connectBolean} {column} = '{EscapeSqlValue(x.Value)}' ");
                            }

                            break;
                        case WdWhereOptions.WhereOption2Ct:
                            // The escaped value sits between two % signs, so Value "bank" matches
                            // any column text containing bank.
                            sb.Append($" {connectBolean} {column} LIKE '%{EscapeSqlValue(x.Value)}%' ");
                            break;
                        case WdWhereOptions.WhereOption3Gt:
                            // Range tests compare against a quoted literal: Gt with 10 writes
                            // `col` > '10'.
                            sb.Append($" {connectBolean} {column} > '{EscapeSqlValue(x.Value)}' ");
                            break;
                        case WdWhereOptions.WhereOption4Ge:
                            sb.Append($" {connectBolean} {column} >= '{EscapeSqlValue(x.Value)}' ");
                            break;
                        case WdWhereOptions.WhereOption5Lt:
                            sb.Append($" {connectBolean} {column} < '{EscapeSqlValue(x.Value)}' ");
                            break;
                        case WdWhereOptions.WhereOption6Le:
                            sb.Append($" {connectBolean} {column} <= '{EscapeSqlValue(x.Value)}' ");
                            break;
                        case WdWhereOptions.WhereOption7Isd:
                            // find_in_set takes the column and the whole escaped Value as one
                            // comma list: Value "a,b" matches rows whose column is a or b.
                            sb.Append($" {connectBolean} find_in_set({column}, '{EscapeSqlValue(x.Value)}')");
                            break;
                        case WdWhereOptions.WhereOption8InConstant:
                            if (x.Value != null)
                            {
                                // Value may be an object list, which becomes one quoted literal
                                // per element. Otherwise it is a comma string, and each part is
                                // trimmed of spaces and surrounding quotes, so "'a', b" gives
                                // 'a','b'. A null Value writes nothing for this filter, and an
                                // empty list writes IN (NULL), which matches no row.
                                IEnumerable<object> v = x.Value as IEnumerable<object>;
                                if (v != null)
                                {
                                    sb.Append($" {connectBolean} {column} IN (" +
                                              String.Join(",", v.Select(it => $"'{EscapeSqlValue(it)}'").DefaultIfEmpty("NULL")) + ")");
                                }
                                else
                                {
                                    sb.Append($" {connectBolean} {column} IN (" +
                                              String.Join(",", x.Value.ToString().Split(",")
                                                  .Select(it => $"'{EscapeSqlValue(it.Trim().Trim('\'', '"'))}'")) + ")");
                                }
                            }


                            break;
                        // An unknown state writes nothing, connector included, so it adds no empty
                        // AND or OR to the fragment.
                        default:
                            break;
                    }
                }

                result = sb.ToString();
            }
            else
            {
                result = "";
            }

            return result;
        }

        /// <summary>
        /// Backslashes are doubled and single quotes doubled, so O'Neil\x becomes O''Neil\\x inside
        /// the quotes. A null value returns null, which interpolation writes as an empty literal
        /// ''.
        /// </summary>
        private static string EscapeSqlValue(object value)
        {
            return value?.ToString().Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// A backtick inside the name is doubled, so a`b becomes `a``b`; a null name gives the
        /// empty identifier ``.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "`" + name?.Replace("`", "``") + "`";
        }


        /// <summary>
        /// 拿所有的编码
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<string> GetAllEncodes(this WdEncodeQueryCondition condition)
        {
            List<string> items = new List<string>();

            // List must not be null here, as AddRange throws on a null source. Output columns come
            // first, then filter encodes.
            items.AddRange(condition.List);

            if (condition.Where != null)
            {
                items.AddRange(condition.Where.Select(it => it.Encode));
            }

            if (condition.WhereOr != null)
            {
                items.AddRange(condition.WhereOr.Select(it => it.Encode));
            }

            if (condition.WhereOrArrayAnd != null)
            {
                foreach (List<WdQueryWhere> it in condition.WhereOrArrayAnd)
                {
                    // Null inner groups are skipped, so a partly filled WhereOrArrayAnd still
                    // gives a result.
                    if (it != null)
                    {
                        items.AddRange(it.Select(it => it.Encode));
                    }
                }
            }

            return items.Distinct().ToList();
        }

        /// <summary>
        /// 兼容老报表数组设定的合并报表类型
        /// </summary>
        /// <param name="condition"></param>
        public static void CompatibleOldReportType(this WdEncodeQueryCondition condition)
        {
            // All three groups are changed in place on the caller's condition; the method returns
            // nothing.
            if (condition.Where != null)
            {
                List<WdQueryWhere> queryWheres =
                    condition.Where.Where(e => e.Encode == WdEncodeConstant.STATEMENT_TYPE).ToList();
                ReportTypeValueHandle(queryWheres);
            }


            if (condition.WhereOr != null)
            {
                List<WdQueryWhere> queryWheres =
                    condition.WhereOr.Where(e => e.Encode == WdEncodeConstant.STATEMENT_TYPE).ToList();
                ReportTypeValueHandle(queryWheres);
            }

            if (condition.WhereOrArrayAnd != null)
            {
                foreach (var conditions in condition.WhereOrArrayAnd)
                {
                    List<WdQueryWhere> queryWheres =
                        conditions.Where(e => e.Encode == WdEncodeConstant.STATEMENT_TYPE).ToList();
                    ReportTypeValueHandle(queryWheres);
                }
            }
        }


        /// <summary>
        /// Maps four older statement-type labels to the current ones. Only an exact string match is
        /// rewritten, so other values, including lists whose string form is a type name, are left
        /// unchanged.
        /// </summary>
        private static void ReportTypeValueHandle(List<WdQueryWhere> reportTypeWheres)
        {
            foreach (var queryWhere in reportTypeWheres)
            {
                if (queryWhere.Value != null)
                {
                    string typeStr = queryWhere.Value.ToString();
                    if (typeStr == "合并本期")
                    {
                        queryWhere.Value = "合并报表";
                    }
                    else if (typeStr == "合并上期")
                    {
                        queryWhere.Value = "合并报表（调整）";
                    }
                    else if (typeStr == "母公司本期")
                    {
                        queryWhere.Value = "母公司报表";
                    }
                    else if (typeStr == "母公司上期")
                    {
                        queryWhere.Value = "母公司报表(调整)";
                    }
                }
            }
        }
    }
}

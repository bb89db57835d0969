/*
 * Resolves relative date formulas on query filter values. Each WdQueryWhere may carry an Eval list
 * of offset items, which are applied in order against a reference date t. Each year or quarter
 * step writes a new date into Value, and the next step reads that date back. EvalParamValue
 * rewrites Value and then clears Eval, while EvalReportDate runs the same steps, keeps Eval and
 * returns the new Value. The list helpers apply EvalParamValue to every filter across one or two
 * levels of nesting, and Copy duplicates a filter through Json.NET.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension
{
    public static class WdQueryWhereExtension
    {
        /// <summary>
        /// 拷贝
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static WdQueryWhere Copy(this WdQueryWhere condition)
        {
            // The round trip through JObject produces a separate object, so in-place rewriting of
            // the copy leaves the source filter untouched. Members that Json.NET does not
            // serialize are not carried over.
            return JObject.FromObject(condition).ToObject<WdQueryWhere>();
        }

        /// <summary>
        /// 替换时间值
        /// </summary>
        /// <param name="queryWhere"></param>
        /// <param name="t"></param>
        public static void EvalParamValue(this WdQueryWhere queryWhere, DateTime t)
        {
            if (queryWhere.Eval != null && queryWhere.Eval.Any())
            {
                DateTime? selectDate = null;
                // The base date is the filter's current Value, or the current time when Value is
                // null or empty; a Value that cannot be read as a date throws here.
                DateTime dateValue = (queryWhere.Value == null || queryWhere.Value.ToString().Length == 0) ? DateTime.Now : Convert.ToDateTime(queryWhere.Value);
                foreach (var item in queryWhere.Eval)
                {
                    // Items with an empty value are skipped, except the year-only option, which
                    // needs no value.
                    if ((item.Value == null || item.Value.ToString().Length == 0) && item.EvalOption != WdEvalOptions.EvalOption3OnlyNeedYear)
                    {
                        continue;
                    }
                    switch (item.EvalOption)
                    {
                        case WdEvalOptions.EvalOption1Year:
                            int yearValue = Convert.ToInt32(item.Value);
                            // The first year step moves the base date to the target year and keeps
                            // its month and day. Later steps move the date produced by the
                            // previous step instead.
                            if (!selectDate.HasValue)
                            {
                                DateTime shifted = t.AddYears(yearValue);
                                // This gives the last day of the shifted month. Only its Year is
                                // used here, while month and day come from dateValue or
                                // selectDate. For example, with t of 2023-05-10, Value of
                                // 2023-03-31 and offset -1, the result is "2022-3-31". AddYears
                                // moves a Feb 29 to Feb 28 in a non-leap year.
                                DateTime monthEnd = shifted.AddDays(1 - shifted.Day).AddMonths(1).AddDays(-1);//获取目标月末尾日期
                                queryWhere.Value = dateValue.AddYears(monthEnd.Year - dateValue.Year).ToString("yyyy-M-d");
                            }
                            else
                            {
                                DateTime shifted = t.AddYears(yearValue);
                                DateTime monthEnd = shifted.AddDays(1 - shifted.Day).AddMonths(1).AddDays(-1);//获取目标月末尾日期
                                queryWhere.Value = selectDate.Value.AddYears(monthEnd.Year - selectDate.Value.Year).ToString("yyyy-M-d");
                            }
                            // selectDate records this step's result, so the next step chains from
                            // it rather than from the base date.
                            selectDate = Convert.ToDateTime(queryWhere.Value);
                            break;
                        case WdEvalOptions.EvalOption2Quarter:
                            // A quarter offset moves t by three months per unit. For example, t
                            // 2023-05-10 with offset -1 gives 2023-02-10, whose month end makes
                            // Value "2023-2-28". The base date plays no part in a first quarter
                            // step.
                            int quarter = Convert.ToInt32(item.Value);
                            if (!selectDate.HasValue)
                            {
                                DateTime shifted = t.AddMonths(quarter * 3);
                                DateTime monthEnd = shifted.AddDays(1 - shifted.Day).AddMonths(1).AddDays(-1);//获取目标月末尾日期
                                queryWhere.Value = $"{monthEnd.Year}-{monthEnd.Month}-{monthEnd.Day}";
                            }
                            else
                            {
                                DateTime shifted = t.AddMonths(quarter * 3);
                                DateTime monthEnd = shifted.AddDays(1 - shifted.Day).AddMonths(1).AddDays(-1);//获取目标月末尾日期
                                // After an earlier step, the month end is shifted by the year gap
                                // between that step's result and t. With the example above and a
                                // previous result in 2022, Value becomes "2022-2-28".
                                queryWhere.Value = monthEnd.AddYears(selectDate.Value.Year - t.Year).ToString("yyyy-M-d");
                            }
                            selectDate = Convert.ToDateTime(queryWhere.Value);
                            break;
                        case WdEvalOptions.EvalOption3OnlyNeedYear:
                            // The year comes from the original base date, not from any earlier
                            // step's result, and selectDate is left unchanged.
                            queryWhere.Value = $"{dateValue.Year}";
                            break;//Year
                    }
                }
                // Clearing Eval makes a repeat call a no-op, so offsets are not applied a second
                // time to the already shifted Value.
                queryWhere.Eval = null;//清空公式
            }
        }

        /// <summary>
        /// Runs the same steps as EvalParamValue and also overwrites Value, but keeps Eval. A
        /// second call therefore evaluates again, starting from the rewritten Value. When there is
        /// no Eval, it just returns Value.
        /// </summary>
        public static object EvalReportDate(this WdQueryWhere queryWhere, DateTime t)
        {
            if (queryWhere.Eval != null && queryWhere.Eval.Any())
            {
                DateTime? selectDate = null;
                DateTime dateValue = (queryWhere.Value == null || queryWhere.Value.ToString().Length == 0) ? DateTime.Now : Convert.ToDateTime(queryWhere.Value);
                foreach (var item in queryWhere.Eval)
                {
                    if ((item.Value == null || item.Value.ToString().Length == 0) && item.EvalOption != WdEvalOptions.EvalOption3OnlyNeedYear)
                    {
                        continue;
                    }
                    switch (item.EvalOption)
                    {
                        case WdEvalOptions.EvalOption1Year:
                            int yearValue = Convert.ToInt32(item.Value);
                            if (!selectDate.HasValue)
                            {
                                DateTime shifted = t.AddYears(yearValue);
                                DateTime monthEnd = shifted.AddDays(1 - shifted.Day).AddMonths(1).AddDays(-1);//获取目标月末尾日期
                                queryWhere.Value = dateValue.AddYears(monthEnd.Year - dateValue.Year).ToString("yyyy-M-d");
                            }
                            else
                            {
                                DateTime shifted = t.AddYears(yearValue);
                                DateTime monthEnd = shifted.AddDays(1 - shifted.Day).AddMonths(1).AddDays(-1);//获取目标月末尾日期
                                queryWhere.Value = selectDate.Value.AddYears(monthEnd.Year - selectDate.Value.Year).ToString("yyyy-M-d");
                            }
                            selectDate = Convert.ToDateTime(queryWhere.Value);
                            break;
                        case WdEvalOptions.EvalOption2Quarter:
                            int quarter = Convert.ToInt32(item.Value);
                            if (!selectDate.HasValue)
                            {
                                DateTime shifted = t.AddMonths(quarter * 3);
                                DateTime monthEnd = shifted.AddDays(1 - shifted.Day).AddMonths(1).AddDays(-1);//获取目标月末尾日期
                                queryWhere.Value = $"{monthEnd.Year}-{monthEnd.Month}-{monthEnd.Day}";
                            }
                            else
                            {
                                DateTime shifted = t.AddMonths(quarter * 3);
                                DateTime monthEnd = shifted.AddDays(1 - shifted.Day).AddMonths(1).AddDays(-1);//获取目标月末尾日期
                                queryWhere.Value = monthEnd.AddYears(selectDate.Value.Year - t.Year).ToString("yyyy-M-d");
                            }
                            selectDate = Convert.ToDateTime(queryWhere.Value);
                            break;
                        case WdEvalOptions.EvalOption3OnlyNeedYear:
                            queryWhere.Value = $"{dateValue.Year}";
                            break;//Year
                    }
                }
            }
            return queryWhere.Value;
        }

        /// <summary>
        /// A null list is ignored; every filter in the list has its Value rewritten and its Eval
        /// cleared in place.
        /// </summary>
        public static void EvalParamValues(this List<WdQueryWhere> queryWheres, DateTime t)
        {
            if(queryWheres != null)
            {
                foreach (WdQueryWhere item in queryWheres)
                {
                    item.EvalParamValue(t);
                }
            }
        }

        /// <summary>
        /// A null outer list or null inner lists are skipped; every filter in the remaining inner
        /// lists is rewritten in place.
        /// </summary>
        public static void EvalParamValuesList(this List<List<WdQueryWhere>> queryWheresList, DateTime t)
        {
            if (queryWheresList != null)
            {
                foreach (List<WdQueryWhere> queryWheres in queryWheresList)
                {
                    if(queryWheres != null)
                    {
                        foreach (WdQueryWhere item in queryWheres)
                        {
                            item.EvalParamValue(t);
                        }
                    }
                }
            }
        }
    }
}

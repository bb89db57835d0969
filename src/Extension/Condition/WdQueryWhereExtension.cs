/*
 * Copies query conditions and resolves their relative date expressions against a reference time t.
 * EvalParamValue walks a condition's Eval items in order and rewrites Value as a yyyy-MM-dd or
 * yyyy string; each Year or Quarter result becomes the base for the next item, and Eval is cleared
 * at the end so a condition is resolved only once. EvalReportDate runs the same steps but keeps
 * Eval and returns the new Value. EvalParamValues and EvalParamValuesList apply EvalParamValue to
 * flat and nested lists.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Condition
{
    public static class WdQueryWhereExtension
    {
        //复制
        public static WdQueryWhere Copy(this WdQueryWhere condition)
        {
            // Deep copy by turning the condition into a Json.NET JObject and back, so nested lists
            // such as Eval are new objects; only what Json.NET serializes survives.
            return JObject.FromObject(condition).ToObject<WdQueryWhere>();
        }

        //计算表达式
        public static void EvalParamValue(this WdQueryWhere queryWhere, DateTime t)
        {
            // A null or empty Eval leaves Value untouched.
            if (queryWhere.Eval != null && queryWhere.Eval.Any())
            {
                DateTime? firstDate = null;
                // An empty Value starts from the current local time; a Value that
                // Convert.ToDateTime cannot read throws before any item is applied.
                var dateValue = queryWhere.Value is null || queryWhere.Value.ToString().Length == 0 ? DateTime.Now : Convert.ToDateTime(queryWhere.Value);
                foreach (var item in queryWhere.Eval)
                {
                    // Items without a Value are skipped, except OnlyNeedYear, which needs no
                    // offset.
                    if (item.Value is null || item.Value.ToString().Length == 0)
                    {
                        if (item.EvalOption != WdEvalOptions.EvalOption3OnlyNeedYear)
                            continue;
                    }

                    switch (item.EvalOption)
                    {
                        //年
                        case WdEvalOptions.EvalOption1Year:
                            // The offset must convert to an int, else Convert throws; it shifts t
                            // by that many years.
                            var yValue = Convert.ToInt32(item.Value);
                            if (!firstDate.HasValue)
                            {
                                // These steps move the shifted date to the last day of its month
                                // (first day, plus one month, minus one day); that never changes
                                // the year, and only the year is used. Example: t 2024-05-10,
                                // offset -1, Value 2024-03-31 gives 2023-03-31.
                                var date = t.AddYears(yValue);
                                var firstOfMonth = date.AddDays(1 - date.Day);
                                firstOfMonth = firstOfMonth.AddMonths(1);
                                date = firstOfMonth.AddDays(-1);
                                // Only the year comes from the shifted date; month and day come
                                // from the starting Value or the clock, a Feb 29 becoming Feb 28
                                // in a non-leap year.
                                queryWhere.Value = string.Format("{0:yyyy-MM-dd}", dateValue.AddYears(date.Year - dateValue.Year));
                            }
                            else
                            {
                                var date = t.AddYears(yValue);
                                var firstOfMonth = date.AddDays(1 - date.Day);
                                firstOfMonth = firstOfMonth.AddMonths(1);
                                date = firstOfMonth.AddDays(-1);
                                // Later Year items apply the same target year to the previous
                                // result instead: previous 2023-02-28 with t 2024-05-10 and offset
                                // 0 gives 2024-02-28.
                                queryWhere.Value = string.Format("{0:yyyy-MM-dd}", firstDate.Value.AddYears(date.Year - firstDate.Value.Year));
                            }
                            // Re-reading the written string makes this result the base for the
                            // next Year or Quarter item.
                            firstDate = Convert.ToDateTime(queryWhere.Value);
                            break;
                        //年度相差的季度
                        case WdEvalOptions.EvalOption2Quarter:
                            // Each unit of the offset moves t by three months.
                            var qValue = Convert.ToInt32(item.Value);
                            if (!firstDate.HasValue)
                            {
                                var date = t.AddMonths(qValue * 3);
                                var firstOfMonth = date.AddDays(1 - date.Day);
                                firstOfMonth = firstOfMonth.AddMonths(1);
                                date = firstOfMonth.AddDays(-1);
                                // The first Quarter item writes the shifted month end itself: t
                                // 2024-05-10 with offset -1 goes to 2024-02-10 and is written as
                                // 2024-02-29.
                                queryWhere.Value = string.Format("{0:yyyy}-{1:MM}-{2:dd}", date, date, date);
                            }
                            else
                            {
                                var date = t.AddMonths(qValue * 3);
                                var firstOfMonth = date.AddDays(1 - date.Day);
                                firstOfMonth = firstOfMonth.AddMonths(1);
                                date = firstOfMonth.AddDays(-1);
                                // Keeps the year gap between t and the shifted date and applies it
                                // to the earlier result's year; month and day are the shifted
                                // month end, a Feb 29 becoming Feb 28 in a non-leap year.
                                queryWhere.Value = string.Format("{0:yyyy-MM-dd}", date.AddYears(firstDate.Value.Year - t.Year));
                            }
                            firstDate = Convert.ToDateTime(queryWhere.Value);
                            break;
                        case WdEvalOptions.EvalOption3OnlyNeedYear:
                            // Takes the year of the starting Value or clock read before the loop,
                            // not an earlier item's result, and leaves the chaining base
                            // unchanged: 2024-03-31 gives 2024.
                            queryWhere.Value = string.Format("{0:yyyy}", dateValue);
                            break;
                        default:
                            break;
                    }
                }
                // Clearing Eval makes a second call a no-op, so Value is not shifted twice.
                queryWhere.Eval = null;
            }
        }
        /// <summary>
        /// Computes the same result as EvalParamValue and returns it, but Value is still
        /// overwritten and Eval is kept, so another call reads the Value written here as its
        /// starting date.
        /// </summary>
        public static object EvalReportDate(this WdQueryWhere queryWhere, DateTime t)
        {
            if (queryWhere.Eval != null && queryWhere.Eval.Any())
            {
                DateTime? firstDate = null;
                var dateValue = queryWhere.Value is null || queryWhere.Value.ToString().Length == 0 ? DateTime.Now : Convert.ToDateTime(queryWhere.Value);
                foreach (var item in queryWhere.Eval)
                {
                    if (item.Value is null || item.Value.ToString().Length == 0)
                    {
                        if (item.EvalOption != WdEvalOptions.EvalOption3OnlyNeedYear)
                            continue;
                    }

                    switch (item.EvalOption)
                    {
                        //年
                        case WdEvalOptions.EvalOption1Year:
                            var yValue = Convert.ToInt32(item.Value);
                            if (!firstDate.HasValue)
                            {
                                var date = t.AddYears(yValue);
                                var firstOfMonth = date.AddDays(1 - date.Day);
                                firstOfMonth = firstOfMonth.AddMonths(1);
                                date = firstOfMonth.AddDays(-1);
                                queryWhere.Value = string.Format("{0:yyyy-MM-dd}", dateValue.AddYears(date.Year - dateValue.Year));
                            }
                            else
                            {
                                var date = t.AddYears(yValue);
                                var firstOfMonth = date.AddDays(1 - date.Day);
                                firstOfMonth = firstOfMonth.AddMonths(1);
                                date = firstOfMonth.AddDays(-1);
                                queryWhere.Value = string.Format("{0:yyyy-MM-dd}", firstDate.Value.AddYears(date.Year - firstDate.Value.Year));
                            }
                            firstDate = Convert.ToDateTime(queryWhere.Value);
                            break;
                        //年度相差的季度
                        case WdEvalOptions.EvalOption2Quarter:
                            var qValue = Convert.ToInt32(item.Value);
                            if (!firstDate.HasValue)
                            {
                                var date = t.AddMonths(qValue * 3);
                                var firstOfMonth = date.AddDays(1 - date.Day);
                                firstOfMonth = firstOfMonth.AddMonths(1);
                                date = firstOfMonth.AddDays(-1);
                                queryWhere.Value = string.Format("{0:yyyy}-{1:MM}-{2:dd}", date, date, date);
                            }
                            else
                            {
                                var date = t.AddMonths(qValue * 3);
                                var firstOfMonth = date.AddDays(1 - date.Day);
                                firstOfMonth = firstOfMonth.AddMonths(1);
                                date = firstOfMonth.AddDays(-1);
                                queryWhere.Value = string.Format("{0:yyyy-MM-dd}", date.AddYears(firstDate.Value.Year - t.Year));
                            }
                            firstDate = Convert.ToDateTime(queryWhere.Value);
                            break;
                        case WdEvalOptions.EvalOption3OnlyNeedYear:
                            queryWhere.Value = string.Format("{0:yyyy}", dateValue);
                            break;
                        default:
                            break;
                    }
                }
            }
            // With no Eval items the stored Value comes back as is, whatever its type.
            return queryWhere.Value;
        }

        /// <summary>
        /// A null list is ignored; each condition is resolved in place with the same t.
        /// </summary>
        public static void EvalParamValues(this List<WdQueryWhere> queryWheres, DateTime t)
        {
            if(queryWheres!=null)
            {
                foreach (var item in queryWheres)
                {
                    item.EvalParamValue(t);
                }
            }
        }

        /// <summary>
        /// Null inner lists are skipped; every condition in the others is resolved in place with
        /// the same t.
        /// </summary>
        public static void EvalParamValuesList(this List<List<WdQueryWhere>> queryWheresList, DateTime t)
        {
            if (queryWheresList != null)
            {
                foreach (var itemList in queryWheresList)
                {
                    if (itemList != null)
                    {
                        foreach (var item in itemList)
                        {
                            item.EvalParamValue(t);
                        }
                    }
                }
            }
        }


    }
}

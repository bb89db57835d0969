/*
 * Turns a query condition made of display codes and filter codes into rows. AnalysisField loads
 * every named code from a fresh EtlContext and chooses a route. The route is Dynamic when any
 * display code has a status other than 401; otherwise it is Query, with a main table and the join
 * fields to read and filter on. QuerySingleData, QueryData and QueryPagingData each call
 * AnalysisField first. A Query result goes to the WdDynamicQuery service taken from
 * EtlScopeServerProvider, while a Dynamic one runs DynamicQuery(false), and the rows come back as
 * one row, a list or a paged result. A null analysis makes each of the three return null.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using PRIRONOR.PACKAGE.ETLEFENTITY.Context;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension
{
    public static class WdEncodeQueryConditionSelectExtension
    {
        /// <summary>
        /// 查询条件获单条数据
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static async Task<object> QuerySingleData(this WdEncodeQueryCondition condition)
        {
            // Page size one at index zero overwrites the caller's paging before analysis. The same
            // condition object is then stored in the analysis result that is handed on to the
            // query.
            condition.Psize = 1;
            condition.Current = 0;
            //进行分析
            WdEncodeConditionAnalysisField analysisCondition = await condition.AnalysisField();
            if (analysisCondition != null)
            {
                // Any state other than Query takes the dynamic path, which fetches the whole row
                // list and keeps only its first row; an empty list gives null.
                if(analysisCondition.State == WdEncodeAnalysisConditionState.Query)
                {
                    WdDynamicQuery dynamicQuery = EtlScopeServerProvider.GetService<WdDynamicQuery>(EtlScopeServerProvider.ServiceProvider);
                    return dynamicQuery.EncodeSingleQuery(analysisCondition);
                }
                else
                {
                    List<Dictionary<string, object>> dataList = await analysisCondition.DynamicQuery(false);
                    if (dataList.Any())
                    {
                        return dataList.First();
                    }
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// 查询条件获集合数据
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static async Task<List<Dictionary<string, object>>> QueryData(this WdEncodeQueryCondition condition)
        {
            List<Dictionary<string, object>> dataList = null;
            //进行分析
            WdEncodeConditionAnalysisField analysisCondition = await condition.AnalysisField();
            if (analysisCondition != null)
            {
                // A state that is neither Query nor Dynamic matches no case, so dataList stays
                // null and the method returns null.
                switch (analysisCondition.State)
                {
                    case WdEncodeAnalysisConditionState.Query:
                        WdDynamicQuery dynamicQuery = EtlScopeServerProvider.GetService<WdDynamicQuery>(EtlScopeServerProvider.ServiceProvider);
                        dataList = dynamicQuery.EncodeQueryOnlyData(analysisCondition);
                        break;
                    case WdEncodeAnalysisConditionState.Dynamic:
                        dataList = await analysisCondition.DynamicQuery(false);
                        break;
                }
            }
            return dataList;
        }

        /// <summary>
        /// 查询条件获分页数据
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static async Task<WdQueryRes> QueryPagingData(this WdEncodeQueryCondition condition)
        {
            WdQueryRes result = null;
            //进行分析
            WdEncodeConditionAnalysisField analysisCondition = await condition.AnalysisField();
            if (analysisCondition != null)
            {
                switch (analysisCondition.State)
                {
                    case WdEncodeAnalysisConditionState.Query:
                        WdDynamicQuery dynamicQuery = EtlScopeServerProvider.GetService<WdDynamicQuery>(EtlScopeServerProvider.ServiceProvider);
                        result = dynamicQuery.EncodeQuery(analysisCondition);
                        break;
                    case WdEncodeAnalysisConditionState.Dynamic:
                        List<Dictionary<string, object>> dataList = await analysisCondition.DynamicQuery(false);
                        int total = dataList.Count;//动态查询返回的总数为实际总数
                        // Total and Count are both the number of rows returned here; for example,
                        // 37 rows give Total 37 and Count 37.
                        result = new WdQueryRes
                        {
                            Records = dataList,
                            Total = total,
                            Count = dataList.Count,
                        };
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// 查询条件进行解析
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static async Task<WdEncodeConditionAnalysisField> AnalysisField(this WdEncodeQueryCondition condition)
        {
            /*
            1、通过展示编码判断是否需要动态查询，需要动态查询直接返回
            2、通过数据源根据数据源优先级得到主数据源，之后得到也数据源关联查询，组装结果返回
             */
            if (condition.List == null || !condition.List.Any())
            {
                // A null or empty List is rejected before any database work, even when filter
                // codes are present.
                throw new Exception("查询格式异常：字段列表【List】为空！");
            }

            //兼容老查询格式ReportType
            condition.CompatibleOldReportType();

            // Display codes and filter codes are joined into one list so a single database query
            // loads every encode. A code that appears in both lists is listed twice, which the
            // Contains filter tolerates.
            List<string> conditionEncodes = condition.GetConditionEncodeList();

            //查询所有编码
            List<string> allEncodes = new List<string>();
            allEncodes.AddRange(condition.List);
            allEncodes.AddRange(conditionEncodes);

            // A new EtlContext is built from the registered options and disposed when the using
            // block ends. Together with AsNoTracking, this means the loaded entities are not
            // tracked by any context.
            DbContextOptions<EtlContext> options = EtlScopeServerProvider.GetService<DbContextOptions<EtlContext>>(EtlScopeServerProvider.ServiceProvider);
            using (EtlContext etlContext = new EtlContext(options))
            {
                //全部编码
                List<EtlEncode> allEncodeFields = await etlContext.Encode.AsNoTracking()
                    .Include(it => it.JoinField)
                    .ThenInclude(it => it.JoinTable)
                    .ThenInclude(it => it.JoinDb).Where(it => allEncodes.Contains(it.Code))
                    .ToListAsync();

                //判断展示编码包含动态查询的字段，采用动态查询
                List<EtlEncode> queryListEncode = allEncodeFields.Where(it => condition.List.Contains(it.Code)).ToList();
                // Only encodes named in List are checked here, not filter encodes. One display
                // encode with a status other than 401 sends the whole request down the dynamic
                // path, and that result carries only the display encodes.
                List<EtlEncode> notcencode = queryListEncode.Where(it => it.CurrentStatus != 401).ToList();
                if (notcencode.Any())
                {
                    return new WdEncodeConditionAnalysisField { State = WdEncodeAnalysisConditionState.Dynamic, Encodes = queryListEncode, Condition = condition };
                }

                //获取第一主表优先字段集合
                List<EtlJoinField> encodeFields = allEncodeFields.Where(it => it.MainTablePriority == MainTablePriorityOption.Option1Default)
                    .Select(it => it.JoinField.FirstOrDefault(jf => jf.JoinTable.DataProviderId == it.DataProviderId)).ToList();

                //查询数据源
                EtlJoinTable mainTable = null;
                // encodeFields has one entry per default-priority encode, and an entry is null
                // when no join field's table shares the encode's DataProviderId. The main table is
                // the table of the first non-null entry, and if every entry is null the request
                // fails.
                if (encodeFields.Any())
                {
                    EtlJoinField etlJoinField = encodeFields.FirstOrDefault(it => it != null);
                    if (etlJoinField != null)
                    {
                        mainTable = etlJoinField.JoinTable;
                    }
                    else
                    {
                        throw new Exception("查询编码异常：未找到编码对应数据源的字段！请检查编码是否有对应可用的数据源字段。");
                    }
                }

                //获取次要字段优先级
                List<EtlJoinField> ignoreEncodeFields = allEncodeFields.Where(it => it.MainTablePriority == MainTablePriorityOption.Option0None)
                    .Select(it => it.JoinField.OrderByDescending(c => c.MainTableUseLevel)
                    .FirstOrDefault(jf => mainTable == null || jf.JoinTableId == mainTable.Id)).ToList();
                // Encodes with no main-table priority pick the join field with the highest
                // MainTableUseLevel, limited to the main table once one is known. For example, a
                // main table T1 plus an encode with fields on T1 at level 2 and T2 at level 3
                // gives the T1 field. When there is no default encode, the first non-null pick
                // sets the main table.
                if (mainTable == null && ignoreEncodeFields.Any(it => it != null))
                {
                    mainTable = ignoreEncodeFields.First(it => it != null).JoinTable;
                }

                // Null picks are dropped. A field whose Encode is both displayed and filtered
                // lands in QueryFields and in ConditionFields, and encodes with any other
                // MainTablePriority value add no field.
                if (mainTable != null)
                {
                    encodeFields.AddRange(ignoreEncodeFields);
                    List<EtlJoinField> queryFields = encodeFields.Where(it => it != null && condition.List.Contains(it.Encode)).ToList();
                    List<EtlJoinField> conditionFields = encodeFields.Where(it => it != null && conditionEncodes.Contains(it.Encode)).ToList();
                    return new WdEncodeConditionAnalysisField { State = WdEncodeAnalysisConditionState.Query, QueryFields = queryFields, ConditionFields = conditionFields, MainTable = mainTable, Condition = condition };
                }
            }
            // Null means no main table was found, for example when none of the codes exist or none
            // has a usable join field; the query methods above then return null.
            return null;
        }
    }
}

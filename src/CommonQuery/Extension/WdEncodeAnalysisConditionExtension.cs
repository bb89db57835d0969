/*
 * Evaluates indicator formulas whose operands are themselves encode queries, for stock, report
 * date and merge type combinations. ResolveConditionFormula turns a JSON operand list into formula
 * text plus a dictionary of named parameters; query operands are stored in that dictionary as
 * WdEncodeQueryCondition values. AnalysisFields maps each named condition to its main join table
 * and query and filter fields, using one database read. DynamicQuery and
 * FillFormulaParamValueCompute run those analysed conditions, write the fetched values back into
 * the parameter dictionary under the same keys, and pass it to ComputeFormula, which compiles the
 * text with Dynamic LINQ. The parameter names therefore link the formula text, the queries and the
 * result tables, and must stay identical across all these steps.
 */
using Microsoft.EntityFrameworkCore;

using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Query;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using PRIRONOR.PACKAGE.ETLEFENTITY.Context;
using WdIndexEnums = PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.WdIndexEnums;
using System.Linq;
using System.Linq.Expressions;
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models;
using Microsoft.Extensions.DependencyInjection;
using System.Text;
using System.Linq.Dynamic.Core;
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.Algorithm;
using System.Threading.Tasks;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using Newtonsoft.Json.Linq;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Constant;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension
{
    /// <summary>
    /// Static extension methods shared by formula indicators; they hold no state of their own, so
    /// each call builds its own conditions, database context and formula objects.
    /// </summary>
    public static class WdEncodeAnalysisConditionExtension
    {

        /// <summary>
        /// 动态查询
        /// </summary>
        /// <param name="analysisCondition"></param>
        /// <returns></returns>
        public static async Task<List<Dictionary<string, object>>> DynamicQuery(this WdEncodeConditionAnalysisField analysisCondition, bool single = false)
        {
            // Stays empty if the main condition yields no stock codes, report dates or merge
            // types, because the nested loops below then never run.
            var dataList = new List<Dictionary<string, object>>();
            //先解析公式混合条件
            var computeFormulaAnalysis = analysisCondition.Encodes.Where(it => it.Algorithm != null && it.Algorithm.Any()).Select(it =>
            {
                // Only encodes carrying an Algorithm are resolved; the empty list in the tuple is
                // replaced later by the analysed conditions for that formula.
                var computeFormula = ResolveConditionFormula(it.Algorithm);
                return (new List<WdEncodeConditionAnalysisField>(), EnCode: it.Code, computeFormula);
            }).ToList();

            //主条件中的证券代码、报告期、合并方式
            var stockCodes = analysisCondition.Condition.GetStockCodes();
            // These three lists from the main condition are both the loop axes for output rows and
            // the overrides pushed into every operand query.
            var reportDates = analysisCondition.Condition.GetReportDates();
            var mergeTypes = analysisCondition.Condition.GetMergeTypes();

            //遍历公式指标计算
            computeFormulaAnalysis = computeFormulaAnalysis.Where(cfa =>
                cfa.computeFormula.Pairs != null && cfa.computeFormula.Pairs.Any()
            ).Select(cfa =>
            {
                var dic = new Dictionary<string, WdEncodeQueryCondition>();
                foreach (var formulaPram in cfa.computeFormula.Pairs)
                {
                    if (formulaPram.Value is WdEncodeQueryCondition condition)
                    {
                        // The operand is copied so the added columns and overrides do not change
                        // the condition stored in the formula's Pairs, which is overwritten with
                        // values later.
                        var cpCondition = condition.Copy();
                        // Stock code, statement type and report date are always queried because
                        // the result rows are matched back to each output row by these three
                        // values.
                        if (!cpCondition.List.Contains(WdEncodeConstant.STOCK_CODE))
                        {
                            cpCondition.List.Add(WdEncodeConstant.STOCK_CODE);
                        }

                        if (!cpCondition.List.Contains(WdEncodeConstant.STATEMENT_TYPE))
                        {
                            cpCondition.List.Add(WdEncodeConstant.STATEMENT_TYPE);
                        }
                        if (!cpCondition.List.Contains(WdEncodeConstant.REPORT_DATE))
                        {
                            cpCondition.List.Add(WdEncodeConstant.REPORT_DATE);
                        }
                        //以主条件中选中的报告期、合并方式、证券代码覆盖
                        cpCondition.CheckReportDate(reportDates);
                        cpCondition.CheckMergeType(mergeTypes);
                        cpCondition.CheckSotckCode(stockCodes);
                        if (single)
                        {
                            // Index operands are created with Psize 1 by ResolveConditionFormula;
                            // in the multi-row case the large page size lets one query return
                            // every combination at once.
                            cpCondition.Psize = 1;
                        }
                        else
                        {
                            cpCondition.Psize = 999999;
                        }

                        // Keyed by the formula parameter name, which later becomes the name of
                        // that operand's result table and column.
                        dic[formulaPram.Key] = cpCondition;
                    }
                }
                // The async analysis is awaited synchronously through Result, so each formula's
                // conditions are analysed before the tuple is built.
                var analysisConditionResult = dic.AnalysisFields();
                return (analysisConditionResult.Result, cfa.EnCode, cfa.computeFormula);

            }).ToList();
            var dynamicQuery = EtlScopeServerProvider.GetService<WdDynamicQuery>(EtlScopeServerProvider.ServiceProvider);
            // All analysed conditions of all formulas go into one call; the returned DataSet is
            // expected to hold a table per parameter name, looked up below by TableName.
            var dataSet = dynamicQuery.DynamicMultipleEncodeQueryDataSet(computeFormulaAnalysis.SelectMany(it => it.Item1).ToList());
            //组合查询条件
            //先查询证券简称
            var stocks = analysisCondition.Condition.List.Any(it => it == WdEncodeConstant.STOCK_NAME) ? await analysisCondition.Condition.QueryStockNames() : null;
            foreach (var stockCode in stockCodes)
            {
                foreach (var reportDate in reportDates)
                {
                    foreach (var mergeType in mergeTypes)
                    {
                        Dictionary<string, object> data = null;
                        // When Encodes is null no row is added, so the result stays empty.
                        if (analysisCondition.Encodes != null)
                        {
                            data = new Dictionary<string, object>();
                            foreach (var encode in analysisCondition.Encodes)
                            {
                                if (encode.Code == WdEncodeConstant.STOCK_CODE)
                                {
                                    // The four key columns come straight from the loop values
                                    // rather than from any query result.
                                    data[encode.Code] = stockCode;//证券代码
                                }
                                else if (encode.Code == WdEncodeConstant.STOCK_NAME)
                                {
                                    var stock = stocks.FirstOrDefault(it => it.StockCode == stockCode);
                                    data[encode.Code] = stock?.StockName;//证券简称
                                }
                                else if (encode.Code == WdEncodeConstant.REPORT_DATE)
                                {
                                    // The report date is written as text in yyyy-MM-dd form, the
                                    // same form used in the row filter below.
                                    data[encode.Code] = reportDate.ToString("yyyy-MM-dd");//报告期
                                }
                                else if (encode.Code == WdEncodeConstant.STATEMENT_TYPE)
                                {
                                    data[encode.Code] = mergeType;//合并方式
                                }
                                else
                                {
                                    // A missing code gives a default tuple whose Item3 is null,
                                    // which the next check treats as having no formula.
                                    var computeFormulaTemp = computeFormulaAnalysis.FirstOrDefault(it => it.EnCode == encode.Code);
                                    if (computeFormulaTemp.Item3 == null)
                                    {
                                        // A code with no formula, or none with an operand to
                                        // query, has nothing to compute.
                                        data[encode.Code] = null;
                                        continue;
                                    }
                                    // The keys are copied to a list first because the loop below
                                    // assigns into the same Pairs dictionary.
                                    var conditionKeys = computeFormulaTemp.Item3.Pairs.Keys.ToList();
                                    foreach (var key in conditionKeys)
                                    {
                                        // Only parameters backed by a query have a table; numeric,
                                        // date and other constant parameters find none and keep
                                        // their values.
                                        var dataTable = dataSet.Tables.ToDynamicList<DataTable>().FirstOrDefault(it => it.TableName == key);
                                        if (dataTable != null)
                                        {
                                            // A DataTable.Select filter on the stock code, report
                                            // date and merge type columns; single quotes in the
                                            // codes are doubled so they stay inside the string
                                            // literals.
                                            var selectSql = $"F90001V='{stockCode?.Replace("'", "''")}' and F91996D = '{reportDate.ToString("yyyy-MM-dd")}' and F91997V='{mergeType?.Replace("'", "''")}'";
                                            // Only the first matching row is used, even if the
                                            // operand query returned several rows for the
                                            // combination.
                                            var rowTemp = dataTable.Select(selectSql).FirstOrDefault();
                                            if (rowTemp != null)
                                            {
                                                // The value column carries the same name as the
                                                // parameter and the table.
                                                var columnTemp = dataTable.Columns.ToDynamicList<DataColumn>().FirstOrDefault(it => it.ColumnName == key);
                                                if (columnTemp != null)
                                                {
                                                    if (columnTemp.DataType == typeof(DateTime))
                                                    {
                                                        // Nullable field reads keep a database null as null
                                                        // instead of throwing.
                                                        computeFormulaTemp.Item3.Pairs[key] = rowTemp.Field<DateTime?>(columnTemp);
                                                    }
                                                    else if (columnTemp.DataType == typeof(TimeSpan))
                                                    {
                                                        computeFormulaTemp.Item3.Pairs[key] = rowTemp.Field<TimeSpan?>(columnTemp);
                                                    }
                                                    else if (columnTemp.DataType == typeof(decimal) || columnTemp.DataType == typeof(double) || columnTemp.DataType == typeof(int))
                                                    {
                                                        // Numeric columns are converted to double so that
                                                        // ComputeFormula<double> sees double parameters; for
                                                        // example a decimal 12.50 becomes 12.5.
                                                        if (rowTemp.IsNull(columnTemp))
                                                        {
                                                            computeFormulaTemp.Item3.Pairs[key] = null;
                                                        }
                                                        else
                                                        {
                                                            computeFormulaTemp.Item3.Pairs[key] = Convert.ToDouble(rowTemp[columnTemp]);
                                                        }
                                                    }
                                                    else if (columnTemp.DataType == typeof(String))
                                                    {
                                                        computeFormulaTemp.Item3.Pairs[key] = rowTemp.Field<String>(columnTemp);
                                                    }
                                                    else if (columnTemp.DataType == typeof(Boolean))
                                                    {
                                                        computeFormulaTemp.Item3.Pairs[key] = rowTemp.Field<Boolean?>(columnTemp);
                                                    }
                                                    else
                                                    {
                                                        // Other column types are passed through as stored,
                                                        // which may be DBNull.
                                                        computeFormulaTemp.Item3.Pairs[key] = rowTemp[columnTemp];
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // No row for this combination clears the parameter
                                                // so that it cannot carry the previous combination's
                                                // value.
                                                computeFormulaTemp.Item3.Pairs[key] = null;
                                            }
                                        }
                                    }
                                    // The same WdComputeFormula object is reused for every
                                    // combination: its Pairs are refilled above and then evaluated
                                    // here.
                                    try
                                    {
                                        // A null parameter is typed as object in ComputeFormula,
                                        // so arithmetic on it fails to parse or run. That failure,
                                        // like any other, ends up as a null cell.
                                        data[encode.Code] = ComputeFormula<double>(computeFormulaTemp.Item3.Formula, computeFormulaTemp.Item3.Pairs);
                                    }
                                    catch (Exception)
                                    {
                                        data[encode.Code] = null;
                                    }
                                }
                            }
                            dataList.Add(data);
                        }
                    }
                }

            }
            return dataList;
        }

        /// <summary>
        /// 解析指标中的条件
        /// </summary>
        /// <param name="conditionDic"></param>
        /// <returns></returns>
        public static async Task<List<WdEncodeConditionAnalysisField>> AnalysisFields(this Dictionary<string, WdEncodeQueryCondition> conditionDic)
        {
            var encodeAnalysisConditions = new List<WdEncodeConditionAnalysisField>();
            // A new context is created from the registered options and disposed when the method
            // returns.
            var options = EtlScopeServerProvider.GetService<DbContextOptions<EtlContext>>(EtlScopeServerProvider.ServiceProvider);
            using (EtlContext context = new EtlContext(options))
            {
                List<string> allEncodes = new List<string>();
                foreach (var conditionItem in conditionDic)
                {
                    var condition = conditionItem.Value;
                    // Called before collecting encodes, so any encodes adjusted by this call are
                    // the ones looked up.
                    condition.CompatibleOldReportType();
                    allEncodes.AddRange(condition.GetAllEncodes());
                }

                // Encodes from all conditions are merged and deduplicated so that the join
                // metadata is loaded in a single query, without tracking, since it is only read.
                allEncodes = allEncodes.Distinct().ToList();
                List<EtlEncode> allEncodeFields = await context.Encode.Include(it => it.JoinField).ThenInclude(it => it.JoinTable).ThenInclude(it => it.JoinDb)
                 .Where(it => allEncodes.Contains(it.Code)).AsNoTracking().ToListAsync();

                foreach (var conditionItem in conditionDic)
                {
                    var encodeAnalysisCondition = new WdEncodeConditionAnalysisField() { ComputeParamName = conditionItem.Key };
                    var condition = conditionItem.Value;
                    // conditionEncodes holds the encodes used as filters; currentConditionEncodes
                    // holds every encode the condition touches, both filters and output columns.
                    var conditionEncodes = condition.GetConditionEncodeList();
                    var currentConditionEncodes = condition.GetAllEncodes();
                    List<EtlEncode> currentConditionAllEncodes = allEncodeFields.Where(it => currentConditionEncodes.Contains(it.Code)).ToList();

                    //主表中条件优先级最高
                    //数据源相同的有关联性，直接放在一起
                    var encodeFields = currentConditionAllEncodes.Where(it => it.MainTablePriority == MainTablePriorityOption.Option1Default).Select(it => it.JoinField.FirstOrDefault(jf =>
                        jf.JoinTable.DataProviderId == it.DataProviderId
                    )).ToList();
                    EtlJoinTable mainTable = null;
                    if (encodeFields.Any())
                    {
                        // The first non-null field fixes the main table. If all these encodes lack
                        // a field for their provider, the query cannot be built and the method
                        // throws.
                        var first = encodeFields.FirstOrDefault(it => it != null);
                        if (first != null)
                        {
                            mainTable = first.JoinTable;
                        }
                        else
                        {
                            throw new Exception($"查询的指标[{string.Join(",", currentConditionAllEncodes.Select(e => e.Code))}]未找到编码对应数据源的字段！请检查编码是否有对应可用的数据源字段。");
                        }
                    }

                    //放在最后的，有筛选的条件放在前面，后面是没有主数据源的编码
                    var ignoreEncodeFields = currentConditionAllEncodes.Where(it => it.MainTablePriority == MainTablePriorityOption.Option0None).Select(it => it.JoinField.OrderByDescending(c => c.MainTableUseLevel).FirstOrDefault(jf => mainTable == null || jf.JoinTableId == mainTable.Id)).ToList();
                    // With no prioritised encode, the first non-priority encode's join table
                    // becomes the main table.
                    if (mainTable == null && ignoreEncodeFields.Any())
                    {
                        mainTable = ignoreEncodeFields.First().JoinTable;
                    }
                    if (mainTable != null)
                    {
                        encodeFields.AddRange(ignoreEncodeFields);
                        // Null join fields are dropped here. Query fields are those in the
                        // condition's output list, and condition fields are those it filters on.
                        var queryFields = encodeFields.Where(it => it != null && condition.List.Contains(it.Encode)).ToList();
                        var conditionFields = encodeFields.Where(it => it != null && conditionEncodes.Contains(it.Encode)).ToList();

                        // Only conditions that found a main table are marked for querying; the
                        // others keep their default state.
                        encodeAnalysisCondition.State = WdEncodeAnalysisConditionState.Query;
                        encodeAnalysisCondition.QueryFields = queryFields;
                        encodeAnalysisCondition.ConditionFields = conditionFields;
                        encodeAnalysisCondition.MainTable = mainTable;
                        encodeAnalysisCondition.Condition = condition;
                    }
                    encodeAnalysisConditions.Add(encodeAnalysisCondition);
                }
                return encodeAnalysisConditions;
            }
        }

        /// <summary>
        /// 把合并的编码多条件的情况下指标中的编码条件解析出来，重新填充公式中的键值
        /// </summary>
        /// <param name="computeFormula"></param>
        /// <param name="stockCode"></param>
        /// <param name="mergeType"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public static async Task<double> FillFormulaParamValueCompute(this WdComputeFormula computeFormula, string stockCode, string mergeType, DateTime date)
        {
            var dic = new Dictionary<string, WdEncodeQueryCondition>();
            if (computeFormula.Pairs != null && computeFormula.Pairs.Any())
            {
                foreach (var item in computeFormula.Pairs)
                {
                    if (item.Value is WdEncodeQueryCondition condition)
                    {
                        // CopyEvalParamValue receives the date so the copy can resolve
                        // date-dependent parameter values before the overrides below are applied.
                        var cpCondition = condition.CopyEvalParamValue(date);
                        cpCondition.CheckReportDate(new List<DateTime>() { date });
                        cpCondition.CheckMergeType(new List<string>() { mergeType });
                        cpCondition.CheckSotckCode(new List<string>() { stockCode });
                        dic[item.Key] = cpCondition;
                    }
                }
            }

            var encodeAnalysisConditions = await dic.AnalysisFields();

            var dynamicQuery = EtlScopeServerProvider.GetService<WdDynamicQuery>(EtlScopeServerProvider.ServiceProvider);
            var conditionParams = dynamicQuery.MultipleEncodeQuery(encodeAnalysisConditions);
            foreach (var item in conditionParams)
            {
                // Writing by key replaces each condition with its fetched value; keys that
                // MultipleEncodeQuery does not return keep their previous content.
                computeFormula.Pairs[item.Key] = item.Value;
            }

            // Evaluated on the caller's formula object, whose Pairs now hold values instead of
            // conditions.
            return ComputeFormula<double>(computeFormula.Formula, computeFormula.Pairs);
        }

        /// <summary>
        /// 把指标中的条件列表解析出来
        /// </summary>
        /// <param name="computeFormula"></param>
        /// <returns></returns>
        public static async Task<List<WdEncodeConditionAnalysisField>> ResloveFormulaFields(this WdComputeFormula computeFormula)
        {

            var dic = new Dictionary<string, WdEncodeQueryCondition>();
            if (computeFormula.Pairs != null && computeFormula.Pairs.Any())
            {
                foreach (var item in computeFormula.Pairs)
                {
                    if (item.Value is WdEncodeQueryCondition condition)
                    {
                        var cpCondition = condition.Copy();
                        // Except appends only the key columns the list lacks, so none of them is
                        // added twice.
                        cpCondition.List.AddRange(new List<string>() { WdEncodeConstant.STOCK_CODE, WdEncodeConstant.STATEMENT_TYPE, WdEncodeConstant.REPORT_DATE }.Except(cpCondition.List));
                        dic[item.Key] = cpCondition;
                    }
                }
            }

            return await dic.AnalysisFields();
        }

        /// <summary>
        /// 报告期、证券代码、合并方式以外的条件参数有可能在这个时候才解析出来，因为公式指标中的常量有可能本身是个指标，要把指标的编码查询Value解析出来
        /// 因此报告期、合并方式、证券代码等条件参数，要在这个时候以主条件中的条件为主
        /// </summary>
        /// <param name="encodeAnalysisConditions"></param>
        /// <param name="stockCodes"></param>
        /// <param name="mergeTypes"></param>
        /// <param name="dates"></param>
        public static void MergeFillFormulaParamValue(this List<WdEncodeConditionAnalysisField> encodeAnalysisConditions, List<string> stockCodes, List<string> mergeTypes, List<DateTime> dates)
        {
            foreach (var encodeAnalysisCondition in encodeAnalysisConditions)
            {
                var cpCondition = encodeAnalysisCondition.Condition.Copy();
                cpCondition.CheckReportDate(dates);
                cpCondition.CheckMergeType(mergeTypes);
                cpCondition.CheckSotckCode(stockCodes);
                cpCondition.Psize = 999999;
                encodeAnalysisCondition.Condition = cpCondition;
            }
        }



        /// <summary>
        /// Compiles the formula text into a lambda with one parameter per dictionary entry, named
        /// by its key, and invokes it. The parameter types are taken from each value's runtime
        /// type, and null values are typed as object. For example, formula p_index_1/p_number_2
        /// with values 10.0 and 4.0 returns 2.5.
        /// </summary>
        public static T ComputeFormula<T>(StringBuilder formula, Dictionary<string, object> keyValues)
        {
            var xParams = new ParameterExpression[keyValues.Count];
            object[] values = new object[keyValues.Count];
            if (keyValues != null && keyValues.Count > 0)
            {
                int i = 0;
                // Parameters and values are filled in the same loop, so their positions match when
                // DynamicInvoke is called.
                foreach (var keyValue in keyValues)
                {
                    var type = typeof(object);
                    if (keyValue.Value != null)
                    {
                        type = keyValue.Value.GetType();
                    }
                    xParams[i] = Expression.Parameter(type, keyValue.Key);
                    values[i] = keyValue.Value;
                    i++;
                }
            }
            var config = new ParsingConfig();
            // Enumerable is registered as an accessible type so the Average, Sum, Max and Min
            // calls produced by ResolveConditionFormula can be parsed.
            config.CustomTypeProvider = new System.Linq.Dynamic.Core.CustomTypeProviders.DefaultDynamicLinqCustomTypeProvider(config, new List<Type> { typeof(Enumerable) });
            // The result type typeof(T) makes the parser convert the expression to T before the
            // cast unboxes it.
            return (T)DynamicExpressionParser.ParseLambda(config, xParams, typeof(T), formula.ToString()).Compile().DynamicInvoke(values);
        }

        /// <summary>
        /// 解析指标中的条件公式
        /// </summary>
        /// <param name="contentConditions"></param>
        /// <returns></returns>
        public static WdComputeFormula ResolveConditionFormula(List<JObject> contentConditions, WdComputeFormula computeFormula = null)
        {
            if (computeFormula == null)
                computeFormula = new WdComputeFormula()
                {
                    Pairs = new Dictionary<string, object>(),
                    Formula = new StringBuilder()
                };
            foreach (var index in Enumerable.Range(0, contentConditions.Count))
            {
                // Each operand gets a fresh random suffix, which keeps the parameter names of
                // separate operands apart.
                var paramSuffix = WdRand.RandNum();
                JObject item = contentConditions[index];
                // The operand is read first as BaseOperand only to learn its type, and then read
                // again as the concrete operand class.
                var dynamicItem = item.ToObject<BaseOperand>();
                if (dynamicItem == null)
                {
                    // Operands that deserialise to null are skipped without adding text to the
                    // formula.
                    continue;
                }
                switch (dynamicItem.OperandType)
                {
                    case WdIndexEnums.AlgorithmOperandType.Empty:
                        continue;
                    case WdIndexEnums.AlgorithmOperandType.Index:
                        var paramIndex = $"p_index_{paramSuffix}";
                        var operand = item.ToObject<WdEncodeQueryCondition>();
                        // A query operand starts on its first page with one row; DynamicQuery
                        // widens the page size on a copy when needed.
                        operand.Psize = 1;
                        operand.Current = 0;
                        computeFormula.Formula.Append(paramIndex);
                        computeFormula.Pairs[paramIndex] = operand;
                        break;
                    case WdIndexEnums.AlgorithmOperandType.String:
                        var stringOperand = item.ToObject<StringOperand>();
                        // String operands are appended verbatim, without a parameter, so their
                        // text becomes part of the parsed expression.
                        computeFormula.Formula.Append(stringOperand.Value);
                        break;
                    case WdIndexEnums.AlgorithmOperandType.Number:
                        var numberName = $"p_number_{paramSuffix}";
                        var numberOperand = item.ToObject<NumberOperand>();
                        // A zero value is read again from the raw JSON Value token before the
                        // parameter is stored.
                        if (numberOperand.Value == 0)
                        {
                            //可能小数丢失精度后变为0了
                            numberOperand.Value = Convert.ToDouble(item.Value<object>("Value"));
                        }
                        computeFormula.Formula.Append(numberName);
                        computeFormula.Pairs[numberName] = numberOperand.Value;
                        break;
                    case WdIndexEnums.AlgorithmOperandType.DateTime:
                        var dateTimeName = $"p_datetime_{paramSuffix}";
                        var dateTimeOperand = item.ToObject<DateTimeOperand>();
                        // A null date is read again from the raw Value token with
                        // Convert.ToDateTime.
                        if (dateTimeOperand.Value == null)
                        {
                            dateTimeOperand.Value = Convert.ToDateTime(item.Value<object>("Value"));
                        }
                        computeFormula.Formula.Append(dateTimeName);
                        computeFormula.Pairs[dateTimeName] = dateTimeOperand.Value;
                        break;
                    case WdIndexEnums.AlgorithmOperandType.Action:
                        var actionOperand = item.ToObject<ActionOperand>();
                        switch (actionOperand.Action)
                        {
                            case WdIndexEnums.IndexAction.KeepPlaces:
                                // Exactly two arguments are required: the value and the number of
                                // decimal places.
                                if (actionOperand.Args == null || actionOperand.Args.Count == 0 || actionOperand.Args.Count != 2)
                                {
                                    throw new Exception("【保留小数位】函数参数不正确，请检查参数设置！");
                                }
                                var valueCondition = actionOperand.Args[0];
                                WdComputeFormula valueFormula = ResolveConditionFormula(valueCondition);
                                foreach (var pair in valueFormula.Pairs)
                                {
                                    computeFormula.Pairs.Add(pair.Key, pair.Value);
                                }

                                var placesCondition = actionOperand.Args[1];
                                var placesFormula = ResolveConditionFormula(placesCondition);
                                foreach (var pair in placesFormula.Pairs)
                                {
                                    computeFormula.Pairs.Add(pair.Key, pair.Value);
                                }
                                // For example, value p_index_1 and places p_number_2 yield
                                // Math.Round(p_index_1, Convert.ToInt32(p_number_2)).
                                computeFormula.Formula.Append($"Math.Round({valueFormula.Formula}, Convert.ToInt32({placesFormula.Formula}))");
                                break;
                            case WdIndexEnums.IndexAction.Abs:
                                // Only the first argument is used; any further arguments are
                                // ignored.
                                if (actionOperand.Args == null || actionOperand.Args.Count == 0)
                                {
                                    throw new Exception("【绝对值】函数参数不正确，请检查参数设置！");
                                }
                                var absCondition = actionOperand.Args[0];
                                WdComputeFormula absFormula = ResolveConditionFormula(absCondition);
                                computeFormula.Formula.Append($"Math.Abs({absFormula.Formula})");
                                foreach (var pair in absFormula.Pairs)
                                {
                                    computeFormula.Pairs.Add(pair.Key, pair.Value);
                                }
                                break;
                            case WdIndexEnums.IndexAction.DateTimeFormat:
                                if (actionOperand.Args == null || actionOperand.Args.Count == 0 || actionOperand.Args.Count != 2)
                                {
                                    throw new Exception("【日期格式化】函数参数不正确，请检查参数设置！");
                                }
                                var dateCondition = actionOperand.Args[0];
                                WdComputeFormula dateFormula = ResolveConditionFormula(dateCondition);
                                foreach (var pair in dateFormula.Pairs)
                                {
                                    computeFormula.Pairs.Add(pair.Key, pair.Value);
                                }

                                var formatCondition = actionOperand.Args[1];
                                var formatFormula = ResolveConditionFormula(formatCondition);
                                foreach (var pair in formatFormula.Pairs)
                                {
                                    computeFormula.Pairs.Add(pair.Key, pair.Value);
                                }
                                // The format argument is embedded as an expression, so the
                                // resolved string or parameter is passed to ToString.
                                computeFormula.Formula.Append($"({dateFormula.Formula}).ToString({formatFormula.Formula})");
                                break;
                            //统计函数
                            case WdIndexEnums.IndexAction.Average:
                                if (actionOperand.Args == null || actionOperand.Args.Count == 0)
                                {
                                    throw new Exception("【平均数】函数参数不正确，请检查参数设置！");
                                }
                                if (actionOperand.Args.Count > 0)
                                {
                                    var formulaCondition = new StringBuilder();
                                    foreach (var argument in actionOperand.Args)
                                    {
                                        WdComputeFormula argumentFormula = ResolveConditionFormula(argument);
                                        formulaCondition.Append(argumentFormula.Formula);
                                        formulaCondition.Append(",");
                                        foreach (var pair in argumentFormula.Pairs)
                                        {
                                            computeFormula.Pairs.Add(pair.Key, pair.Value);
                                        }
                                    }
                                    // The trailing comma is removed; for example, two arguments
                                    // give Enumerable.Average(new double[]{ p_a,p_b}).
                                    var formulaText = formulaCondition.ToString().TrimEnd(',');
                                    computeFormula.Formula.Append($"Enumerable.Average(new double[]{{ {formulaText}}})");
                                }
                                break;
                            case WdIndexEnums.IndexAction.Sum:
                                if (actionOperand.Args == null || actionOperand.Args.Count == 0)
                                {
                                    throw new Exception("【求和】函数参数不正确，请检查参数设置！");
                                }
                                if (actionOperand.Args.Count > 0)
                                {
                                    var formulaCondition = new StringBuilder();
                                    foreach (var argument in actionOperand.Args)
                                    {
                                        WdComputeFormula argumentFormula = ResolveConditionFormula(argument);
                                        formulaCondition.Append(argumentFormula.Formula);
                                        formulaCondition.Append(",");
                                        foreach (var pair in argumentFormula.Pairs)
                                        {
                                            computeFormula.Pairs.Add(pair.Key, pair.Value);
                                        }
                                    }
                                    var formulaText = formulaCondition.ToString().TrimEnd(',');
                                    computeFormula.Formula.Append($"Enumerable.Sum(new double[]{{ {formulaText}}})");
                                }
                                break;
                            case WdIndexEnums.IndexAction.Max:
                                if (actionOperand.Args == null || actionOperand.Args.Count == 0)
                                {
                                    throw new Exception("【最大值】函数参数不正确，请检查参数设置！");
                                }
                                if (actionOperand.Args.Count > 0)
                                {
                                    var formulaCondition = new StringBuilder();
                                    foreach (var argument in actionOperand.Args)
                                    {
                                        WdComputeFormula argumentFormula = ResolveConditionFormula(argument);
                                        formulaCondition.Append(argumentFormula.Formula);
                                        formulaCondition.Append(",");
                                        foreach (var pair in argumentFormula.Pairs)
                                        {
                                            computeFormula.Pairs.Add(pair.Key, pair.Value);
                                        }
                                    }
                                    var formulaText = formulaCondition.ToString().TrimEnd(',');
                                    computeFormula.Formula.Append($"Enumerable.Max(new double[]{{ {formulaText}}})");
                                }
                                break;
                            case WdIndexEnums.IndexAction.Min:
                                if (actionOperand.Args == null || actionOperand.Args.Count == 0)
                                {
                                    throw new Exception("【最小值】函数参数不正确，请检查参数设置！");
                                }
                                if (actionOperand.Args.Count > 0)
                                {
                                    var formulaCondition = new StringBuilder();
                                    foreach (var argument in actionOperand.Args)
                                    {
                                        WdComputeFormula argumentFormula = ResolveConditionFormula(argument);
                                        formulaCondition.Append(argumentFormula.Formula);
                                        formulaCondition.Append(",");
                                        foreach (var pair in argumentFormula.Pairs)
                                        {
                                            computeFormula.Pairs.Add(pair.Key, pair.Value);
                                        }
                                    }
                                    var formulaText = formulaCondition.ToString().TrimEnd(',');
                                    computeFormula.Formula.Append($"Enumerable.Min(new double[]{{ {formulaText}}})");
                                }
                                break;
                            // Resolves only the first condition of the first argument as an
                            // ordinary query operand appended to this same formula. The function
                            // therefore adds one query parameter and no wrapper text.
                            case WdIndexEnums.IndexAction.PrecedenceMergePrevious:
                                if (actionOperand.Args == null || actionOperand.Args.Count == 0)
                                {
                                    throw new Exception("【优先用合并上期】函数参数不正确，请检查参数设置！");
                                }
                                if (actionOperand.Args.Count > 0)
                                {
                                    var conditions = actionOperand.Args[0];
                                    if (conditions.Count > 0)
                                    {
                                        var conditionT = conditions[0]; //如果条件piz大于1，只用笫一条
                                        var condition = conditionT.ToObject<WdEncodeQueryCondition>();
                                        // The condition is serialised back to a JObject so the
                                        // recursive call can read its operand type as for any
                                        // other operand.
                                        var condList = new List<JObject>() { JObject.FromObject(condition) };
                                        ResolveConditionFormula(condList, computeFormula);
                                    }
                                }
                                break;
                        }
                        // Action names not handled above add nothing to the formula.
                        break;
                }

            }
            // The same object is returned whether it was passed in or created here, so nested
            // calls made with an existing formula mutate that formula.
            return computeFormula;
        }
    }
}

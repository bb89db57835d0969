/*
 * Runs dynamic MySQL queries and turns the result rows into dictionaries. Each public method asks
 * the field or encode resolver for SQL text plus parameters, logs them to debug output, runs them
 * through the shared SqlHelper and maps the results. The paged methods first run a data query
 * through ReadData, which fills Records and Count, and then a separate count query through
 * ReadTotal, which fills Total. The multi-query methods concatenate each resolver's SQL into one
 * batch and execute it with a single SelectDataSet call. They then match the result tables back to
 * the conditions, either by position or by column name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension;
using System.Linq;
using System.Text;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Constant;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    public class WdDynamicQuery
    {
        /// <summary>
        /// Executes every query; each public method reaches SelectDataTable or SelectDataSet on it,
        /// directly or through the private readers.
        /// </summary>
        private readonly WdSqlHelper sqlHelper;
        /// <summary>
        /// Builds SQL for encode conditions, for the single, paged and multi-query encode methods.
        /// </summary>
        private readonly WdEncodeSqlResolver encodeSqlResolver;
        /// <summary>
        /// Builds SQL for both field conditions and table conditions through overloads of
        /// ResolverQuerySql and ResolverTotalSql.
        /// </summary>
        private readonly WdFieldSqlResolver fieldSqlResolver;
        public WdEncodeSqlResolver EncodeSqlResolver => encodeSqlResolver;
        public WdFieldSqlResolver FieldSqlResolver => fieldSqlResolver;
        public WdSqlHelper SqlHelper => sqlHelper;

        /// <summary>
        /// The collaborators are stored without null checks, so a null argument only shows up when
        /// a query method first uses it.
        /// </summary>
        public WdDynamicQuery(WdSqlHelper sqlHelper, WdEncodeSqlResolver encodeSqlResolver, WdFieldSqlResolver fieldSqlResolver)
        {
            this.sqlHelper = sqlHelper;
            this.encodeSqlResolver = encodeSqlResolver;
            this.fieldSqlResolver = fieldSqlResolver;

        }

        /// <summary>
        /// Field查询
        /// </summary>
        /// <param name="analysisField"></param>
        /// <returns></returns>
        public WdQueryRes FieldQuery(WdFieldConditionAnalysisField analysisField)
        {
            var data = new WdQueryRes();
            var query = fieldSqlResolver.ResolverQuerySql(analysisField);
            // Debug.WriteLine is compiled out unless DEBUG is defined, so this SQL and parameter
            // logging does nothing in release builds.
            System.Diagnostics.Debug.WriteLine("|===============================FieldQuery=====================================");
            System.Diagnostics.Debug.WriteLine(query.Sql);
            // Params is enumerated directly, so the resolver must return a non-null parameter
            // list.
            foreach (var p in query.Params)
            {
                System.Diagnostics.Debug.WriteLine($"{p.ParameterName} --- {p.Value}");
            }
            System.Diagnostics.Debug.WriteLine("===============================FieldQuery=====================================|");
            // There are two round trips from the same condition: first the page of rows, then the
            // count query. Count ends up as the number of rows returned, while Total is whatever
            // the count query reports.
            ReadData(query, data);
            var total = fieldSqlResolver.ResolverTotalSql(analysisField);
            ReadTotal(total, data);
            return data;
        }

        /// <summary>
        /// Table查询
        /// </summary>
        /// <param name="analysisField"></param>
        /// <returns></returns>
        public WdQueryRes TableQuery(WdTableConditionAnalysisField analysisField)
        {
            var data = new WdQueryRes();
            var query = fieldSqlResolver.ResolverQuerySql(analysisField);
            System.Diagnostics.Debug.WriteLine("|===============================TableQuery=====================================");
            System.Diagnostics.Debug.WriteLine(query.Sql);
            foreach (var p in query.Params)
            {
                System.Diagnostics.Debug.WriteLine($"{p.ParameterName} --- {p.Value}");
            }
            ReadData(query, data);
            // The count query is built from the same table condition, and its SQL is logged inside
            // the same banner before the closing line.
            var total = fieldSqlResolver.ResolverTotalSql(analysisField);
            System.Diagnostics.Debug.WriteLine(total.Sql);
            foreach (var p in total.Params)
            {
                System.Diagnostics.Debug.WriteLine($"{p.ParameterName} --- {p.Value}");
            }
            ReadTotal(total, data);
            System.Diagnostics.Debug.WriteLine("===============================TableQuery=====================================|");
            return data;

        }

        /// <summary>
        /// Table查询
        /// </summary>
        /// <param name="analysisField"></param>
        /// <returns></returns>
        public  List<Dictionary<string,object>> TableQueryOnlyData(WdTableConditionAnalysisField analysisField)
        {
            var query = fieldSqlResolver.ResolverQuerySql(analysisField);
            System.Diagnostics.Debug.WriteLine("|===============================TableQueryOnlyData=====================================");
            System.Diagnostics.Debug.WriteLine(query.Sql);
            foreach (var p in query.Params)
            {
                System.Diagnostics.Debug.WriteLine($"{p.ParameterName} --- {p.Value}");
            }
            // No count query is run. ReadListData applies the same column mapping as ReadData but
            // returns the list instead of filling a WdQueryRes.
            return ReadListData(query); 

        }

        /// <summary>
        /// Encode查询
        /// </summary>
        /// <param name="analysisCondition"></param>
        /// <returns></returns>
        public WdQueryRes EncodeQuery(WdEncodeConditionAnalysisField analysisCondition)
        {
            var data = new WdQueryRes();
            // This follows the same two-step pattern as FieldQuery, using the encode resolver for
            // both the data SQL and the total SQL.
            var sqlParam = encodeSqlResolver.ResolverQuerySql(analysisCondition);
            System.Diagnostics.Debug.WriteLine("|===============================EncodeQuery=====================================");
            System.Diagnostics.Debug.WriteLine(sqlParam.Sql);
            foreach (var p in sqlParam.Params)
            {
                System.Diagnostics.Debug.WriteLine($"{p.ParameterName} --- {p.Value}");
            }
            System.Diagnostics.Debug.WriteLine("===============================EncodeQuery=====================================|");
            ReadData(sqlParam, data);
            var totalSql = encodeSqlResolver.ResolverTotalSql(analysisCondition);
            ReadTotal(totalSql, data);
            return data;
        }


        /// <summary>
        /// Encode查询 只查询数据
        /// </summary>
        /// <param name="analysisCondition"></param>
        /// <returns></returns>
        public List<Dictionary<string, object>> EncodeQueryOnlyData(WdEncodeConditionAnalysisField analysisCondition)
        {
            var sqlParam = encodeSqlResolver.ResolverQuerySql(analysisCondition);
            System.Diagnostics.Debug.WriteLine("|===============================EncodeQueryOnlyData=====================================");
            System.Diagnostics.Debug.WriteLine(sqlParam.Sql);
            foreach (var p in sqlParam.Params)
            {
                System.Diagnostics.Debug.WriteLine($"{p.ParameterName} --- {p.Value}");
            }
            System.Diagnostics.Debug.WriteLine("===============================EncodeQueryOnlyData=====================================|");
            // Only the data query runs, so the caller gets rows without Total or Count.
            return ReadListData(sqlParam);
        }

        /// <summary>
        /// 同一个事务的多个查询
        /// </summary>
        /// <param name="encodeAnalysisConditions"></param>
        /// <returns></returns>
        public Dictionary<string, object> MultipleEncodeQuery(List<WdEncodeConditionAnalysisField> encodeAnalysisConditions)
        {
            // Each condition's SQL is appended back to back with no separator added. The batch
            // therefore relies on each resolved SQL text ending its own statement, so that the
            // server returns one result table per statement.
            var sql = new StringBuilder();
            var mysqlParams = new List<MySqlParameter>();
            foreach (var encodeAnalysisCondition in encodeAnalysisConditions)
            {
                var param = encodeSqlResolver.ResolverQuerySql(encodeAnalysisCondition);
                sql.Append(param.Sql);
                // Parameters from every condition go into one command, so the parameter names
                // produced for different conditions need to be distinct. AddRange also requires
                // each Params list to be non-null.
                mysqlParams.AddRange(param.Params);
            }

            // This is a single flat dictionary shared by all tables and rows. A column name that
            // repeats across rows or tables keeps only the last value written; for example, rows
            // with amount 3 then 5 leave res["amount"] = 5.
            var res = new Dictionary<string, object>();

            var dataset = sqlHelper.SelectDataSet(sql.ToString(), mysqlParams);
            if (dataset.Tables.Count > 0)
            {
                for (var i = 0; i < dataset.Tables.Count; i++)
                {
                    var table = dataset.Tables[i];
                    // Indexing the conditions list throws ArgumentOutOfRangeException if the batch
                    // returns more tables than there are conditions.
                    var condition = encodeAnalysisConditions[i];
                    if (table.Rows.Count > 0)
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            foreach (DataColumn col in table.Columns)
                            {
                                var name = col.ColumnName;
                                // Columns named ID, matched case-insensitively (id, Id, ID), are
                                // left out of the output.
                                if ("ID".Equals(name, StringComparison.OrdinalIgnoreCase))
                                {
                                    continue;
                                }
                                if (col.DataType == typeof(DateTime))
                                {
                                    // The nullable Field<T> conversion turns DBNull into null
                                    // rather than DBNull.Value.
                                    res[name] = row.Field<DateTime?>(col);
                                }
                                else if (col.DataType == typeof(TimeSpan))
                                {
                                    res[name] = row.Field<TimeSpan?>(col);
                                }
                                else if (col.DataType == typeof(decimal) || col.DataType == typeof(double) || col.DataType == typeof(int))
                                {
                                    if (row.IsNull(col))
                                    {
                                        res[name] = null;
                                        continue;
                                    }
                                    res[name] = Convert.ToDouble(row[col]);
                                }
                                else if (col.DataType == typeof(string))
                                {
                                    res[name] = row.Field<string>(col);
                                }
                                else if (col.DataType == typeof(bool))
                                {
                                    res[name] = row.Field<bool?>(col);
                                }
                                else
                                {

                                    // Any other column type, such as long or byte[], is stored as
                                    // the raw boxed value, so a database NULL arrives as
                                    // DBNull.Value instead of null.
                                    res[name] = row[col];
                                }
                            }
                        }
                    }
                    else
                    {
                        // When a table has no rows, every non-ID column is still added with a null
                        // value, so callers see the key with an empty value.
                        foreach (DataColumn col in table.Columns)
                        {
                            var name = col.ColumnName;
                            if ("ID".Equals(name, StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }
                            if (col.DataType == typeof(DateTime))
                            {
                                res[name] = null;
                            }
                            else if (col.DataType == typeof(TimeSpan))
                            {
                                res[name] = null;
                            }
                            else if (col.DataType == typeof(decimal) || col.DataType == typeof(double) || col.DataType == typeof(int))
                            {
                                res[name] = null;
                            }
                            else if (col.DataType == typeof(string))
                            {
                                res[name] = null;
                            }
                            else if (col.DataType == typeof(bool))
                            {
                                res[name] = null;
                            }
                            else
                            {
                                res[name] = null;
                            }
                        }
                    }
                }
            }
            // The dictionary is empty when the batch returns no tables.
            return res;
        }

        /// <summary>
        /// 动态多个查询 返回dataset
        /// </summary>
        /// <param name="encodeAnalysisConditions"></param>
        /// <returns></returns>
        public DataSet DynamicMultipleEncodeQueryDataSet(List<WdEncodeConditionAnalysisField> encodeAnalysisConditions)
        {
            var sql = new StringBuilder();
            var mysqlParams = new List<MySqlParameter>();
            // Unlike MultipleEncodeQuery, this method returns the raw DataSet without converting
            // types, after renaming the tables it can match.
            System.Diagnostics.Debug.WriteLine("|===============================MultipleEncodeQueryDataSet=====================================");
            foreach (var encodeAnalysisCondition in encodeAnalysisConditions)
            {
                System.Diagnostics.Debug.WriteLine("|----------------------------------------------------------------------");
                // This uses ResolverQuerySql, whereas MultipleEncodeQueryDataSet uses
                // ResolverQuerySqlWd. The batching, logging and table naming are otherwise the
                // same in both methods.
                var param = encodeSqlResolver.ResolverQuerySql(encodeAnalysisCondition);
                sql.Append(param.Sql);
                mysqlParams.AddRange(param.Params);

                System.Diagnostics.Debug.WriteLine(param.Sql);
                // This null check only affects logging; the AddRange call above has already
                // required a non-null Params.
                if (param.Params != null && param.Params.Any())
                {
                    foreach (var p in param.Params)
                    {
                        System.Diagnostics.Debug.WriteLine($"{p.ParameterName} --- {p.Value}");
                    }
                }
                System.Diagnostics.Debug.WriteLine("----------------------------------------------------------------------|");
            }
            System.Diagnostics.Debug.WriteLine("===============================MultipleEncodeQueryDataSet=====================================|");
            var dataset = sqlHelper.SelectDataSet(sql.ToString(), mysqlParams);
            // Tables are named by content rather than position. The first column whose name equals
            // some condition's ComputeParamName (ordinal, case-sensitive) gives the table that
            // name; for example, a column sales_total names the table sales_total. Tables with no
            // matching column keep their default names.
            foreach (DataTable dtc in dataset.Tables)
            {
                //在这些默认查询条件里面进行匹配 匹配到的就配置table name，轴存在配置option专用；
                foreach (DataColumn item in dtc.Columns)
                {
                    var tm = encodeAnalysisConditions.FirstOrDefault(it => it.ComputeParamName == item.ColumnName);
                    if(tm != null)
                    {
                        dtc.TableName = tm.ComputeParamName;
                        break;
                    }
                }
            }
            return dataset;
        }



        /// <summary>
        /// 多个Encode查询
        /// </summary>
        /// <param name="encodeAnalysisConditions"></param>
        /// <returns></returns>
        public DataSet MultipleEncodeQueryDataSet(List<WdEncodeConditionAnalysisField> encodeAnalysisConditions)
        {
            var sql = new StringBuilder();
            var mysqlParams = new List<MySqlParameter>();
            System.Diagnostics.Debug.WriteLine("|===============================MultipleEncodeQueryDataSet=====================================");
            foreach (var encodeAnalysisCondition in encodeAnalysisConditions)
            {
                System.Diagnostics.Debug.WriteLine("|----------------------------------------------------------------------");
                // The batch is assembled exactly as in DynamicMultipleEncodeQueryDataSet, but with
                // ResolverQuerySqlWd instead of ResolverQuerySql.
                var param = encodeSqlResolver.ResolverQuerySqlWd(encodeAnalysisCondition);
                sql.Append(param.Sql);
                mysqlParams.AddRange(param.Params);

                System.Diagnostics.Debug.WriteLine(param.Sql);
                if (param.Params != null && param.Params.Any())
                {
                    foreach (var p in param.Params)
                    {
                        System.Diagnostics.Debug.WriteLine($"{p.ParameterName} --- {p.Value}");
                    }
                }
                System.Diagnostics.Debug.WriteLine("----------------------------------------------------------------------|");
            }
            System.Diagnostics.Debug.WriteLine("===============================MultipleEncodeQueryDataSet=====================================|");
            var dataset = sqlHelper.SelectDataSet(sql.ToString(), mysqlParams);
            // The same first-matching-column rule as DynamicMultipleEncodeQueryDataSet assigns
            // TableName here.
            foreach (DataTable dtc in dataset.Tables)
            {
                //在这些默认查询条件里面进行匹配 匹配到的就配置table name，轴存在配置option专用；
                foreach (DataColumn item in dtc.Columns)
                {
                    var tm = encodeAnalysisConditions.FirstOrDefault(it => it.ComputeParamName == item.ColumnName);
                    if(tm != null)
                    {
                        dtc.TableName = tm.ComputeParamName;
                        break;
                    }
                }
            }
            return dataset;
        }

        /// <summary>
        /// 单个Encode查询
        /// </summary>
        /// <param name="analysisCondition"></param>
        /// <returns></returns>
        public object EncodeSingleQuery(WdEncodeConditionAnalysisField analysisCondition)
        {
            //只能查一条
            var data = new WdQueryRes();
            var name = analysisCondition.MainTable.JoinDb.Name;
            // The caller's condition object is modified before the SQL is built: Current is set to
            // 0 and Psize to 1. These values stay on the object after the method returns.
            analysisCondition.Condition.Current = 0;
            analysisCondition.Condition.Psize = 1;
            var sqlParam = encodeSqlResolver.ResolverQuerySql(analysisCondition);
            System.Diagnostics.Debug.WriteLine("|===============================EncodeQuery=====================================");
            System.Diagnostics.Debug.WriteLine(sqlParam.Sql);
            foreach (var p in sqlParam.Params)
            {
                System.Diagnostics.Debug.WriteLine($"{p.ParameterName} --- {p.Value}");
            }
            System.Diagnostics.Debug.WriteLine("===============================EncodeQuery=====================================|");
            // No count query is run. Only data.Records, the list of row dictionaries, is returned,
            // typed as object.
            ReadData(sqlParam, data);

            return data.Records;
        }

        /// <summary>
        /// 查询总数
        /// </summary>
        /// <param name="sqlParam"></param>
        /// <param name="data"></param>
        private void ReadTotal(WdSqlParam sqlParam, WdQueryRes data)
        {
            // Each row overwrites Total, so with several rows the last one wins. A NULL count
            // gives 0, and an empty result leaves Total unchanged. Convert.ToInt32 turns a count
            // such as 42L into 42 but throws OverflowException above int.MaxValue.
            var dt = sqlHelper.SelectDataTable(sqlParam);
            foreach (DataRow row in dt.Rows)
            {
                if (row.IsNull(WdStringConstant.QUERY_TATOL_FIELDNAME))
                {
                    data.Total = 0;
                    continue;
                }
                data.Total = Convert.ToInt32(row[WdStringConstant.QUERY_TATOL_FIELDNAME]);
            }
        }
        /// <summary>
        /// 只查询数据
        /// </summary>
        /// <param name="sqlParam"></param>
        /// <returns></returns>
        private List<Dictionary<string, object>> ReadListData(WdSqlParam sqlParam)
        {

            // Each row becomes its own dictionary, using the same ID skipping and type mapping as
            // ReadData and MultipleEncodeQuery.
            var res = new List<Dictionary<string, object>>();

            var dt = sqlHelper.SelectDataTable(sqlParam);
            foreach (DataRow row in dt.Rows)
            {

                var dic = new Dictionary<string, object>();
                foreach (DataColumn col in dt.Columns)
                {
                    var name = col.ColumnName;
                    if ("ID".Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    if (col.DataType == typeof(DateTime))
                    {
                        dic[name] = row.Field<DateTime?>(col);
                    }
                    else if (col.DataType == typeof(TimeSpan))
                    {
                        dic[name] = row.Field<TimeSpan?>(col);
                    }
                    else if (col.DataType == typeof(decimal) || col.DataType == typeof(double) || col.DataType == typeof(int))
                    {
                        if (row.IsNull(col))
                        {
                            dic[name] = null;
                            continue;
                        }
                        // Numeric columns are widened to double, so an int 7 is returned as 7.0.
                        dic[name] = Convert.ToDouble(row[col]);
                    }
                    else if (col.DataType == typeof(string))
                    {
                        dic[name] = row.Field<string>(col);
                    }
                    else if (col.DataType == typeof(bool))
                    {
                        dic[name] = row.Field<bool?>(col);
                    }
                    else
                    {
                        dic[name] = row[col];
                    }
                }
                res.Add(dic);
            }
            return res;
        }

        /// <summary>
        /// 读取数据
        /// 数据类型转换不完全
        /// </summary>
        /// <param name="sqlParam"></param>
        /// <param name="data"></param>
        private void ReadData(WdSqlParam sqlParam, WdQueryRes data)
        {
            // A fresh list replaces any previous Records on data rather than being appended to it.
            var records = new List<Dictionary<string, object>>();
            var dt = sqlHelper.SelectDataTable(sqlParam);
            foreach (DataRow row in dt.Rows)
            {

                var dic = new Dictionary<string, object>();
                foreach (DataColumn col in dt.Columns)
                {
                    var name = col.ColumnName;
                    if ("ID".Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    if (col.DataType == typeof(DateTime))
                    {
                        dic[name] = row.Field<DateTime?>(col);
                    }
                    else if (col.DataType == typeof(TimeSpan))
                    {
                        dic[name] = row.Field<TimeSpan?>(col);
                    }
                    else if (col.DataType == typeof(decimal) || col.DataType == typeof(double) || col.DataType == typeof(int))
                    {
                        if (row.IsNull(col))
                        {
                            dic[name] = null;
                            continue;
                        }
                        dic[name] = Convert.ToDouble(row[col]);
                    }
                    else if (col.DataType == typeof(string))
                    {
                        dic[name] = row.Field<string>(col);
                    }
                    else if (col.DataType == typeof(bool))
                    {
                        dic[name] = row.Field<bool?>(col);
                    }
                    else
                    {
                        dic[name] = row[col];
                    }
                }
                records.Add(dic);
            }
            data.Records = records;
            // Count is the number of rows on this page only, independent of the Total filled by
            // ReadTotal.
            data.Count = records.Count;
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Query;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using PRIRONOR.PACKAGE.ETLEFENTITY.Context;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;
using Newtonsoft.Json;
namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery
{
    /// <summary>
    /// Builds the WHERE and ORDER BY text for coded queries. Field names come from the stored join
    /// definitions, and every filter value is bound as a MySqlParameter rather than written into
    /// the SQL.
    /// </summary>
    public class WdEncodeConditionResolver
    {
        /// <summary>
        /// encode 条件条件解析
        /// </summary>
        /// <param name="analysisCondition"></param>
        /// <param name="sbsql"></param>
        /// <returns></returns>
        public static List<MySqlParameter> ResolverEncodeQC(WdEncodeConditionAnalysisField analysisCondition, StringBuilder sbsql)
        {
            var param = new List<MySqlParameter>();
            // The constant true clause lets every later group start with AND or OR without
            // checking whether anything came before it.
            sbsql.Append(" WHERE 1 = 1 ");
            var whereStart = sbsql.Length;

            if (analysisCondition.Condition.Where != null && analysisCondition.Condition.Where.Any())
            {
                // Each item in the AND list is prefixed with AND, so it relies on the leading 1 =
                // 1.
                sbsql.Append(ConditionHandle(analysisCondition.Condition.Where, analysisCondition.MainTable.TableName, param, analysisCondition.AllFields, WdConditionOptions.ConditionOption1And));
            }

            // The OR list sits inside one AND ( ... ) group. Its first written item gets no prefix,
            // so the group never starts with a bare OR; a list whose conditions were all dropped
            // writes no group.
            if (analysisCondition.Condition.WhereOr != null && analysisCondition.Condition.WhereOr.Any())
            {
                var whereOr = ConditionHandle(analysisCondition.Condition.WhereOr, analysisCondition.MainTable.TableName, param, analysisCondition.AllFields, WdConditionOptions.ConditionOption2Or);
                if (whereOr.Length > 0)
                {
                    sbsql.Append(" AND (" + whereOr + " ) ");
                }
            }

            if (analysisCondition.Condition.WhereOrArrayAnd != null && analysisCondition.Condition.WhereOrArrayAnd.Any())
            {
                //循环处理OR外面的且 大致格式应该是 OR（1=1 and (namef='10' or namef ='12') and (namef='1')）
                // Groups whose conditions were all dropped are left out. The rest are joined to
                // the preceding clause with OR and are not wrapped together with it; with no
                // clause before them they are joined with AND, as "1 = 1 OR" would pass every row.
                var groups = analysisCondition.Condition.WhereOrArrayAnd
                    .Select(list => ConditionHandle(list, analysisCondition.MainTable.TableName, param, analysisCondition.AllFields, WdConditionOptions.ConditionOption2Or))
                    .Where(group => group.Length > 0).ToList();
                if (groups.Any())
                {
                    sbsql.Append((sbsql.Length > whereStart ? " OR (" : " AND (") + string.Join(" AND ", groups.Select(group => " (" + group + " ) ")) + " ) ");
                }
            }

            return param;
        }
        /// <summary>
        /// 处理条件
        /// </summary>
        /// <param name="where"></param>
        /// <param name="mainTable"></param>
        /// <param name="param"></param>
        /// <param name="conditionFields"></param>
        /// <param name="conditionOption"></param>
        /// <returns></returns>
        private static string ConditionHandle(List<WdQueryWhere> where, string mainTable, List<MySqlParameter> param,
            List<EtlJoinField> conditionFields, WdConditionOptions conditionOption)
        {
            StringBuilder sbsql = new StringBuilder();
            foreach (var item in where)
            {
                //防止重复赋值 (1,1)
                var ran = WdRand.RandNum();
                // The number is appended to each parameter name so that two conditions on the same
                // field, such as a range (1,1), do not share a name, as long as the numbers
                // differ.
                var option = "";
                switch (conditionOption)
                {
                    case WdConditionOptions.ConditionOption1And:
                        option = "AND";
                        break;
                    case WdConditionOptions.ConditionOption2Or:
                        // In OR mode the first item written has no connector, so a dropped
                        // first item does not leave the next one starting with OR.
                        option = sbsql.Length == 0 ? "" : "OR";
                        break;
                }

                // Conditions whose code has no matching join field are dropped without any error.
                var field = conditionFields.FirstOrDefault(jf => jf.Encode == item.Encode);
                if (field != null)
                {
                    // Table and field names are wrapped in backticks just as they are stored, with
                    // no escaping.
                    var joinE = "`" + field.JoinTable.TableName + "`.`" + field.FieldName + "`";
                    switch (item.State)
                    {
                        //等于
                        case WdWhereOptions.WhereOption1Eq:
                            if (item.Value == null)
                            {
                                sbsql.Append(" " + option + " " + joinE + " is null ");
                            }
                            else
                            {
                                // The literal strings "null" and "not null" are written into the
                                // SQL as IS NULL or IS NOT NULL instead of being bound as values.
                                if (item.Value?.ToString() == "null" || item.Value?.ToString() == "not null")
                                {
                                    sbsql.Append($" {option} {joinE} is {item.Value} ");
                                }
                                else
                                {
                                    sbsql.Append(" " + option + " " + joinE + " = @bp_" + field.FieldName + ran + " ");
                                    param.Add(new MySqlParameter("@bp_" + field.FieldName + ran, item.Value));
                                }
                            }
                            break;
                        //包含
                        case WdWhereOptions.WhereOption2Ct:
                            sbsql.Append(" " + option + " " + joinE + " like @bp_" + field.FieldName + ran + " ");
                            // The value is wrapped in % on both sides. Any % or _ in the value
                            // itself still acts as a LIKE wildcard.
                            param.Add(new MySqlParameter("@bp_" + field.FieldName + ran, $"%{item.Value}%"));
                            break;
                        //大于
                        case WdWhereOptions.WhereOption3Gt:
                            sbsql.Append(" " + option + " " + joinE + " > @bp_" + field.FieldName + ran + " ");
                            param.Add(new MySqlParameter("@bp_" + field.FieldName + ran, item.Value));
                            break;
                        //大于等于
                        case WdWhereOptions.WhereOption4Ge:
                            sbsql.Append(" " + option + " " + joinE + " >= @bp_" + field.FieldName + ran + " ");
                            param.Add(new MySqlParameter("@bp_" + field.FieldName + ran, item.Value));
                            break;
                        //小于
                        case WdWhereOptions.WhereOption5Lt:
                            sbsql.Append(" " + option + " " + joinE + " < @bp_" + field.FieldName + ran + " ");
                            param.Add(new MySqlParameter("@bp_" + field.FieldName + ran, item.Value));
                            break;
                        //小于等于
                        case WdWhereOptions.WhereOption6Le:
                            sbsql.Append(" " + option + " " + joinE + " <= @bp_" + field.FieldName + ran + " ");
                            param.Add(new MySqlParameter("@bp_" + field.FieldName + ran, item.Value));
                            break;
                        //find_in_set
                        case WdWhereOptions.WhereOption7Isd:
                            // FIND_IN_SET matches the column against a comma-separated value. For
                            // example, the value "a,b" matches rows whose column is a or b.
                            sbsql.Append(" " + option + " find_in_set(" + joinE + ",@bp_" + field.FieldName + ran + ") ");
                            param.Add(new MySqlParameter("@bp_" + field.FieldName + ran, item.Value));
                            break;
                        //In
                        case WdWhereOptions.WhereOption8InConstant:
                            // A null value adds nothing, and neither does a connector, so the
                            // condition is dropped.
                            if (item.Value != null)
                            {
                                List<object> values;
                                if (item.Value is IEnumerable<object> v)
                                {
                                    // Each element is turned into a string. A non-empty sequence
                                    // like ["1","2"] gives @bp_f{n}_0 and @bp_f{n}_1.
                                    values = v.Select(it => (object)$"{it}").ToList();
                                }
                                else
                                {
                                    // A string such as "'1', '2'" is split on commas and each
                                    // piece is trimmed of spaces and single quotes, giving 1 and
                                    // 2.
                                    values = item.Value.ToString().Split(',').Select(s => (object)s.Trim().Trim('\'')).ToList();
                                }
                                var names = new List<string>();
                                for (var i = 0; i < values.Count; i++)
                                {
                                    var name = "@bp_" + field.FieldName + ran + "_" + i;
                                    names.Add(name);
                                    param.Add(new MySqlParameter(name, values[i]));
                                }
                                // IN with a name list. An empty list writes IN (NULL), which
                                // matches no row, as "IN ()" is not valid SQL.
                                sbsql.Append(" " + option + " " + joinE + " IN (" + string.Join(",", names.DefaultIfEmpty("NULL")) + ") ");
                            }
                            break;
                    }
                }
            }
            return sbsql.ToString();
        }
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="sbsql"></param>
        /// <param name="mainTable"></param>
        /// <param name="allFields"></param>
        public static void ResolverEncodeSort(WdEncodeQueryCondition condition, StringBuilder sbsql, EtlJoinTable mainTable, List<EtlJoinField> allFields = null)
        {
            //排序
            foreach (var item in condition.Sort)
            {
                // ORDER BY is written only before the first entry, and a comma follows every entry
                // except the last. An empty Sort list writes nothing.
                var index = condition.Sort.IndexOf(item);
                // A code whose field is known is sorted by its qualified column, which a compute
                // name may have aliased away; otherwise the code is used as the column name, its
                // backticks doubled so it cannot close the quoted identifier.
                var field = allFields?.FirstOrDefault(f => f.Encode == item.Encode);
                var encode = field != null ? field.JoinTable.JoinDb.Name + "`.`" + field.JoinTable.TableName + "`.`" + field.FieldName : item.Encode?.Replace("`", "``");
                switch (item.State)
                {
                    case WdSortOptions.SortOption1Asc:
                        sbsql.Append(" " + (index == 0 ? "ORDER BY" : "") + " `" + encode + "` ASC " +
                                     (index != condition.Sort.Count - 1 ? "," : "") + " ");
                        break;
                    case WdSortOptions.SortOption2Desc:
                        sbsql.Append(" " + (index == 0 ? "ORDER BY" : "") + " `" + encode + "` DESC " +
                                     (index != condition.Sort.Count - 1 ? "," : "") + " ");
                        break;

                }
            }
        }
        /// <summary>
        /// 通过编号,查找jointable
        /// </summary>
        /// <param name="encodes"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static List<EtlJoinField> ExtractField(string[] encodes, EtlContext context)
        {
            List<EtlJoinField> entities = new List<EtlJoinField>();
            // Loads the codes with their fields, tables and databases in one query. Codes that are
            // not found are skipped.
            var encodeList = context.Encode.Include(ec => ec.JoinField).ThenInclude(jf => jf.JoinTable).ThenInclude(jt => jt.JoinDb).Where(ec => encodes.Contains(ec.Code)).ToList();
            foreach (var item in encodeList)
            {
                // Codes with no join fields add nothing. A code with several fields adds all of
                // them.
                if (item.JoinField.Any())
                {
                    entities.AddRange(item.JoinField);
                }
            }
            return entities;
        }
    }
}

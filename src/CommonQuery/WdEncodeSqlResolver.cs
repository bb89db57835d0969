/*
 * Builds MySQL statement text for queries over fields mapped to tables, and returns it in a
 * WdSqlParam with the parameters and the main table's database name. Each builder writes a SELECT
 * list, then a FROM on the main table, then a join to every other table that has a stored
 * relationship with the main table. It then passes the builder to
 * WdEncodeConditionResolver.ResolverEncodeQC, whose return value becomes Params, and appends GROUP
 * BY, plus ORDER BY and LIMIT for row queries. ResolverTotalSql counts rows, or counts groups when
 * grouping applies, while the two row builders differ only in how ComputeParamName shapes the
 * column list. Inputs of any other analysis type yield null.
 */
using MySqlConnector;
using PRIRONOR.PACKAGE.ETLEFENTITY.Context;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension;
using Microsoft.EntityFrameworkCore;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Constant;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery
{
    /// <summary>
    /// 数据统一字段条件查询解析，数据按映射表字段查询
    /// </summary>
    public class WdEncodeSqlResolver : IConditionResolver
    {
        /// <summary>
        /// The context is read only to load table relationships, and those queries use
        /// AsNoTracking, so no entities are attached to it here.
        /// </summary>
        private readonly EtlContext context;
        /// <summary>
        /// 上下文
        /// </summary>
        public EtlContext Context => context;
        public WdEncodeSqlResolver(EtlContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Doubles every backtick so the name can sit between backticks as a MySQL identifier, e.g.
        /// a`b becomes a``b; null stays null.
        /// </summary>
        private static string EscapeIdentifier(string name) => name?.Replace("`", "``");

        /// <summary>
        /// Doubles backslashes first and then single quotes, so the value can sit inside '...' as a
        /// MySQL string, e.g. it's becomes it''s and a\b becomes a\\b; null stays null.
        /// </summary>
        private static string EscapeLiteral(string value) => value?.Replace("\\", "\\\\").Replace("'", "''");

        /// <summary>
        /// Produces a statement that returns one MtTotal value. Without grouping it is COUNT(*)
        /// over the joined, filtered rows. With grouping, the inner query yields one count per
        /// group and the outer query counts those rows, so three distinct group values give MtTotal
        /// 3.
        /// </summary>
        public WdSqlParam ResolverTotalSql(IConditionAnalysisField analysisField)
        {

            // The as-cast gives null for a null argument or any other implementation, and the type
            // test below then falls through to the null return.
            var analysisConcreteField = analysisField as WdEncodeConditionAnalysisField;

            if (analysisConcreteField is WdEncodeConditionAnalysisField)
            {
                WdEncodeQueryCondition queryCondition = analysisConcreteField.Condition;
                var mainTable = analysisConcreteField.MainTable;
                var allFields = analysisConcreteField.AllFields;

                StringBuilder sqlParam = new StringBuilder();
                //最外层
                if (queryCondition.GPBField != null && allFields.Any(f => queryCondition.GPBField.Contains(f.Encode)))
                {
                    sqlParam.Append(" SELECT COUNT(`MtGroupByTotal`.`MtTotal`) as `MtTotal` FROM ( ");
                }
                //第2层，表连接
                sqlParam.Append(" SELECT COUNT(*) AS `MtTotal`");
                // Every column reference is fully qualified as `db`.`table`.`column`, so tables
                // from different databases can be joined without aliases.
                sqlParam.Append(" FROM `" + mainTable.JoinDb.Name + "`.`" + mainTable.TableName + "` ");
                #region -组装表关系条件-
                // There is one entry per distinct table among all fields. Relationships are loaded
                // only when the fields span more than one table; otherwise the FROM clause stands
                // alone.
                List<EtlJoinTable> joinTables = allFields.Select(it => it.JoinTable).DistinctBy(jt => jt.Id).ToList();
                if (joinTables.Count > 1)
                {
                    List<uint> tableIds = joinTables.Select(it => it.Id).ToList();
                    // This loads every relationship that touches any involved table on either
                    // side, together with its join-field pairs. The in-memory lookup below then
                    // narrows them to the exact pair of tables.
                    List<EtlTableRelationship> tableRelationships = context.TableRelationship
                        .AsNoTracking()
                        .Include(it => it.TableRefJoinField).ThenInclude(it => it.LeftField)
                        .Include(it => it.TableRefJoinField).ThenInclude(it => it.RightField)
                        .Where(it => tableIds.Contains(it.LeftTableId) || tableIds.Contains(it.RightTableId)).ToList();
                    if (tableRelationships.Any())
                    {
                        // Each non-main table is joined only through a relationship directly
                        // between it and the main table. A table that is linked only through
                        // another joined table finds no pair and is left out of the FROM clause.
                        foreach (var it in joinTables.Where(it => it.Id != mainTable.Id))
                        {
                            List<uint> joinIds = new List<uint>() { it.Id, mainTable.Id };
                            // The table ids may appear in either order, so both ids are checked
                            // against the pair. If several relationships match, the first one in
                            // the loaded list is used.
                            var tableRelationship = tableRelationships.FirstOrDefault(it => joinIds.Contains(it.LeftTableId) && joinIds.Contains(it.RightTableId));

                            if (tableRelationship != null)
                            {
                                // Any DataTableWay value other than the three cases leaves
                                // joinChar empty.
                                string joinChar = "";
                                //左连接还是右链接
                                switch ((JoinTableWay)queryCondition.DataTableWay)
                                {
                                    case JoinTableWay.Inner:
                                        joinChar = "INNER JOIN";
                                        break;
                                    case JoinTableWay.Left:
                                        joinChar = "LEFT JOIN";
                                        break;
                                    case JoinTableWay.Right:
                                        joinChar = "RIGHT JOIN";
                                        break;
                                    default:
                                        break;
                                }
                                //连接关系-> 如: LEFT JOIN mt_body_field_relation_data as B ON A.bid = B.bid
                                sqlParam.Append(" " + joinChar + " `" + it.JoinDb.Name + "`.`" + it.TableName + "` ");
                                //连接表条件字段,如: A.bid = B.bid AND A.age = B.age
                                foreach (var refJoinField in tableRelationship.TableRefJoinField)
                                {
                                    // The position of the pair within the relationship decides the
                                    // keyword: the first pair opens the clause with ON and later
                                    // ones add AND. For example, two pairs give ON a = b AND c =
                                    // d.
                                    var index = tableRelationship.TableRefJoinField.ToList().IndexOf(refJoinField);
                                    if (index == 0)
                                        sqlParam.Append(" ON ");
                                    else
                                        sqlParam.Append(" AND ");
                                    // The side of each relationship row is not fixed, so the main
                                    // table's column is chosen by the field's table: if the left
                                    // field belongs to the main table it is used, otherwise the
                                    // right one is.
                                    var mainTableField = refJoinField.LeftField.JoinTableId == mainTable.Id ? refJoinField.LeftField : refJoinField.RightField;
                                    var otherTableField = refJoinField.RightField.JoinTableId == mainTable.Id ? refJoinField.LeftField : refJoinField.RightField;
                                    sqlParam.Append(" `"+mainTable.JoinDb.Name+"`.`"+mainTable.TableName+"`.`" + mainTableField.FieldName + "` = `"+it.JoinDb.Name+"`.`"+it.TableName+"`.`" + otherTableField.FieldName + "` ");
                                }
                            }
                        }
                    }
                }
                #endregion
                // The builder already holds the joins, so anything the resolver appends comes
                // after them and before GROUP BY. Its return value is carried through as Params.
                var sqlParams = WdEncodeConditionResolver.ResolverEncodeQC(analysisConcreteField, sqlParam);
                if (queryCondition.GPBField != null && allFields.Any(f => queryCondition.GPBField.Contains(f.Encode)))
                {
                    // Each group column is written with a trailing comma, which DeleteLast is then
                    // given to trim once the loop ends.
                    sqlParam.Append(" GROUP BY ");
                    foreach (var code in queryCondition.GPBField)
                    {
                        // Codes with no matching field are skipped silently. If none match, no
                        // GROUP BY is written at all, and the count is not wrapped.
                        var groupField = allFields.FirstOrDefault(f => f.Encode == code);
                        if (groupField != null)
                        {
                            sqlParam.Append(" `" + groupField.JoinTable.JoinDb.Name + "`.`" + groupField.JoinTable.TableName + "`.`" + groupField.FieldName + "` ,");
                        }
                    }
                    sqlParam.DeleteLast(",");
                    // This closes the derived table opened by the outer COUNT, which is named
                    // MtGroupByTotal.
                    sqlParam.Append(" ) AS `MtGroupByTotal` ");
                }

                // DbName is always the main table's database, even when joined tables live in
                // other databases.
                return new WdSqlParam()
                {
                    Sql = sqlParam.ToString(),
                    Params = sqlParams,
                    DbName = mainTable.JoinDb.Name
                };
            }

            return null;
        }

        /// <summary>
        /// Produces one page of rows. Fields whose Encode is one of the three metadata keys are
        /// always aliased by their Encode. When ComputeParamName is set, every other query field is
        /// aliased by that single name instead; otherwise every field is aliased by its own Encode.
        /// </summary>
        public WdSqlParam ResolverQuerySql(IConditionAnalysisField analysisField)
        {
            var analysisConcreteField = analysisField as WdEncodeConditionAnalysisField;
            if (analysisConcreteField is WdEncodeConditionAnalysisField)
            {
                WdEncodeQueryCondition queryCondition = analysisConcreteField.Condition;
                var mainTable = analysisConcreteField.MainTable;
                List<EtlJoinField> relationFields = analysisConcreteField.QueryFields;
                var allFields = analysisConcreteField.AllFields;

                StringBuilder sqlParam = new StringBuilder();
                sqlParam.Append(" SELECT ");
                //字段取别名AS,字段重复添加
                var addMetaKeys = new List<string>() { WdEncodeConstant.STOCK_CODE, WdEncodeConstant.STATEMENT_TYPE, WdEncodeConstant.REPORT_DATE };

                if (analysisConcreteField.ComputeParamName is not null)
                {
                    //使用不同的字段名,避免重复,名称由使用者自己保证不重复
                    foreach (var field in relationFields)
                    {
                        if(!addMetaKeys.Contains(field.Encode))
                        {
                            // Only this alias goes through EscapeIdentifier, because it comes from
                            // ComputeParamName rather than from field metadata.
                            sqlParam.Append(" `" + field.JoinTable.JoinDb.Name + "`.`" + field.JoinTable.TableName + "`.`" + field.FieldName + "` as `" + EscapeIdentifier(analysisConcreteField.ComputeParamName) + "` ,");
                        }
                        else
                        {
                            sqlParam.Append(" `" + field.JoinTable.JoinDb.Name + "`.`" + field.JoinTable.TableName + "`.`" + field.FieldName + "` as `" + field.Encode + "` ,");
                        }
                    }
                }
                else
                {
                    foreach (var data in relationFields)
                    {
                        sqlParam.Append(" `" + data.JoinTable.JoinDb.Name + "`.`" + data.JoinTable.TableName + "`.`" + data.FieldName + "` as `" + data.Encode + "` ,");
                    }
                }

                sqlParam.DeleteLast(",");
                // Every field is written with a trailing comma, so the last one is handed to
                // DeleteLast before FROM is appended.
                sqlParam.Append(" FROM `" + mainTable.JoinDb.Name + "`.`" + mainTable.TableName + "` ");

                #region -组装表关系条件-
                List<EtlJoinTable> joinTables = allFields.Select(it => it.JoinTable).DistinctBy(jt => jt.Id).ToList();
                if (joinTables.Count > 1)
                {
                    List<uint> tableIds = joinTables.Select(it => it.Id).ToList();
                    // Unlike the count query, this loads only relationships whose tables both lie
                    // within the involved set.
                    List<EtlTableRelationship> tableRelationships = context.TableRelationship
                        .AsNoTracking()
                        .Include(it => it.TableRefJoinField).ThenInclude(it => it.LeftField)
                        .Include(it => it.TableRefJoinField).ThenInclude(it => it.RightField)
                        .Where(it => tableIds.Contains(it.LeftTableId) && tableIds.Contains(it.RightTableId)).ToList();
                    if (tableRelationships.Any())
                    {
                        foreach (var it in joinTables.Where(it => it.Id != mainTable.Id))
                        {
                            List<uint> joinIds = new List<uint>() { it.Id, mainTable.Id };
                            var tableRelationship = tableRelationships.FirstOrDefault(it => joinIds.Contains(it.LeftTableId) && joinIds.Contains(it.RightTableId));

                            if (tableRelationship != null)
                            {
                                string joinChar = "";
                                //左连接还是右链接
                                switch ((JoinTableWay)queryCondition.DataTableWay)
                                {
                                    case JoinTableWay.Inner:
                                        joinChar = "INNER JOIN";
                                        break;
                                    case JoinTableWay.Left:
                                        joinChar = "LEFT JOIN";
                                        break;
                                    case JoinTableWay.Right:
                                        joinChar = "RIGHT JOIN";
                                        break;
                                    default:
                                        break;
                                }
                                //连接关系-> 如: LEFT JOIN mt_body_field_relation_data as B ON A.bid = B.bid
                                sqlParam.Append(" " + joinChar + " `" + it.JoinDb.Name + "`.`" + it.TableName + "` ");
                                //连接表条件字段,如: A.bid = B.bid AND A.age = B.age
                                foreach (var refJoinField in tableRelationship.TableRefJoinField)
                                {
                                    var index = tableRelationship.TableRefJoinField.ToList().IndexOf(refJoinField);
                                    if (index == 0)
                                        sqlParam.Append(" ON ");
                                    else
                                        sqlParam.Append(" AND ");
                                    // The main table's side of each pair is chosen by table id, in
                                    // the same way as in the count query.
                                    var mainTableField = refJoinField.LeftField.JoinTableId == mainTable.Id ? refJoinField.LeftField : refJoinField.RightField;
                                    var otherTableField = refJoinField.RightField.JoinTableId == mainTable.Id ? refJoinField.LeftField : refJoinField.RightField;
                                    sqlParam.Append(" `" + mainTable.JoinDb.Name + "`.`" + mainTable.TableName + "`.`" + mainTableField.FieldName + "` = `" + it.JoinDb.Name + "`.`" + it.TableName + "`.`" + otherTableField.FieldName + "` ");
                                }

                            }
                        }
                    }
                }
                #endregion
                var sqlParams = WdEncodeConditionResolver.ResolverEncodeQC(analysisConcreteField, sqlParam);
                // A group code with no matching field is skipped. The GROUP BY clause is written
                // only when at least one code matches.
                if (queryCondition.GPBField != null && allFields.Any(f => queryCondition.GPBField.Contains(f.Encode)))
                {
                    sqlParam.Append(" GROUP BY ");
                    foreach (var gpfid in queryCondition.GPBField)
                    {
                        var groupField = allFields.FirstOrDefault(f => f.Encode == gpfid);
                        if (groupField != null)
                        {
                            sqlParam.Append(" `" + groupField.JoinTable.JoinDb.Name + "`.`" + groupField.JoinTable.TableName + "`.`" + groupField.FieldName + "` ,");
                        }
                    }
                    sqlParam.DeleteLast(",");
                }

                //order by
                if (queryCondition.Sort is not null && queryCondition.Sort.Count > 0)
                {
                    // Sorting is appended after GROUP BY and before LIMIT, which keeps the clause
                    // order MySQL expects. An empty or null Sort adds nothing.
                    WdEncodeConditionResolver.ResolverEncodeSort(queryCondition, sqlParam, mainTable, allFields);
                }

                // Current is used as the row offset and Psize as the row count, and both are
                // formatted straight into the text. For example, Current 20 and Psize 10 give
                // LIMIT 20,10, which returns rows 21 to 30.
                sqlParam.Append(string.Format(" LIMIT {0},{1} ;", queryCondition.Current, queryCondition.Psize));
                return new WdSqlParam()
                {
                    Sql = sqlParam.ToString(),
                    Params = sqlParams,
                    DbName = mainTable.JoinDb.Name
                };
            }

            return null;
        }
        /// <summary>
        /// Builds one statement per entry with ResolverQuerySqlWd and keeps the caller's keys. An
        /// entry whose value is not the expected type maps to null, and an empty input returns an
        /// empty dictionary.
        /// </summary>
        public Dictionary<string,WdSqlParam> ResolverQuerySqlWithDictionary(Dictionary<string,IConditionAnalysisField> analysisFields)
        {
            var dict = new Dictionary<string, WdSqlParam> { };
            foreach (var item in analysisFields)
            {
                // Assigning through the indexer cannot throw here, because the source keys are
                // already unique.
                dict[item.Key] = ResolverQuerySqlWd(item.Value);
            }
            return dict;
        }

        /// <summary>
        /// Like ResolverQuerySql, but every query field keeps its Encode alias. When
        /// ComputeParamName is set, one extra constant column is added, so every row carries that
        /// name as a value.
        /// </summary>
        public WdSqlParam ResolverQuerySqlWd(IConditionAnalysisField analysisField)
        {
            var analysisConcreteField = analysisField as WdEncodeConditionAnalysisField;
            if (analysisConcreteField is WdEncodeConditionAnalysisField)
            {
                WdEncodeQueryCondition queryCondition = analysisConcreteField.Condition;
                var mainTable = analysisConcreteField.MainTable;
                List<EtlJoinField> relationFields = analysisConcreteField.QueryFields;
                var allFields = analysisConcreteField.AllFields;

                StringBuilder sqlParam = new StringBuilder();
                sqlParam.Append(" SELECT ");
                //字段取别名AS,字段重复添加
                foreach (var data in relationFields)
                {
                    sqlParam.Append(" `" + data.JoinTable.JoinDb.Name + "`.`" + data.JoinTable.TableName + "`.`" + data.FieldName + "` as `" + data.Encode + "` ,");
                }

                if (analysisConcreteField.ComputeParamName is not null)
                {
                    // The name is used twice, once escaped as a string literal and once as the
                    // column alias. For example, ratio gives 'ratio' as `ratio`.
                    sqlParam.Append(" '" + EscapeLiteral(analysisConcreteField.ComputeParamName) + "' as `" + EscapeIdentifier(analysisConcreteField.ComputeParamName) + "` ,");
                }

                // This trims the trailing comma left by either the field loop or the extra
                // constant column, whichever was written last.
                sqlParam.DeleteLast(",");
                sqlParam.Append(" FROM `" + mainTable.JoinDb.Name + "`.`" + mainTable.TableName + "` ");

                #region -组装表关系条件-
                List<EtlJoinTable> joinTables = allFields.Select(it => it.JoinTable).DistinctBy(jt => jt.Id).ToList();
                if (joinTables.Count > 1)
                {
                    List<uint> tableIds = joinTables.Select(it => it.Id).ToList();
                    // As in ResolverQuerySql, only relationships with both tables inside the
                    // involved set are loaded.
                    List<EtlTableRelationship> tableRelationships = context.TableRelationship
                        .AsNoTracking()
                        .Include(it => it.TableRefJoinField).ThenInclude(it => it.LeftField)
                        .Include(it => it.TableRefJoinField).ThenInclude(it => it.RightField)
                        .Where(it => tableIds.Contains(it.LeftTableId) && tableIds.Contains(it.RightTableId))
                        .ToList();
                    if (tableRelationships.Any())
                    {
                        foreach (var it in joinTables.Where(it => it.Id != mainTable.Id))
                        {
                            List<uint> joinIds = new List<uint>() { it.Id, mainTable.Id };
                            var tableRelationship = tableRelationships.FirstOrDefault(it => joinIds.Contains(it.LeftTableId) && joinIds.Contains(it.RightTableId));

                            if (tableRelationship != null)
                            {
                                string joinChar = "";
                                //左连接还是右链接
                                switch ((JoinTableWay)queryCondition.DataTableWay)
                                {
                                    case JoinTableWay.Inner:
                                        joinChar = "INNER JOIN";
                                        break;
                                    case JoinTableWay.Left:
                                        joinChar = "LEFT JOIN";
                                        break;
                                    case JoinTableWay.Right:
                                        joinChar = "RIGHT JOIN";
                                        break;
                                    default:
                                        break;
                                }
                                //连接关系-> 如: LEFT JOIN mt_body_field_relation_data as B ON A.bid = B.bid
                                sqlParam.Append(" " + joinChar + " `" + it.JoinDb.Name + "`.`" + it.TableName + "` ");
                                //连接表条件字段,如: A.bid = B.bid AND A.age = B.age
                                foreach (var refJoinField in tableRelationship.TableRefJoinField)
                                {
                                    var index = tableRelationship.TableRefJoinField.ToList().IndexOf(refJoinField);
                                    if (index == 0)
                                        sqlParam.Append(" ON ");
                                    else
                                        sqlParam.Append(" AND ");
                                    // The main table's side is chosen by table id, as in the other
                                    // builders.
                                    var mainTableField = refJoinField.LeftField.JoinTableId == mainTable.Id ? refJoinField.LeftField : refJoinField.RightField;
                                    var otherTableField = refJoinField.RightField.JoinTableId == mainTable.Id ? refJoinField.LeftField : refJoinField.RightField;
                                    sqlParam.Append(" `" + mainTable.JoinDb.Name + "`.`" + mainTable.TableName + "`.`" + mainTableField.FieldName + "` = `" + it.JoinDb.Name + "`.`" + it.TableName + "`.`" + otherTableField.FieldName + "` ");
                                }

                            }
                        }
                    }
                }
                #endregion
                // Conditions are resolved only after the joins are written, so they follow the
                // FROM clause and precede GROUP BY.
                var sqlParams = WdEncodeConditionResolver.ResolverEncodeQC(analysisConcreteField, sqlParam);
                if (queryCondition.GPBField != null && allFields.Any(f => queryCondition.GPBField.Contains(f.Encode)))
                {
                    sqlParam.Append(" GROUP BY ");
                    foreach (var gpfid in queryCondition.GPBField)
                    {
                        var groupField = allFields.FirstOrDefault(f => f.Encode == gpfid);
                        if (groupField != null)
                        {
                            sqlParam.Append(" `" + groupField.JoinTable.JoinDb.Name + "`.`" + groupField.JoinTable.TableName + "`.`" + groupField.FieldName + "` ,");
                        }
                    }
                    sqlParam.DeleteLast(",");
                }

                //order by
                if (queryCondition.Sort is not null && queryCondition.Sort.Count > 0)
                {
                    // Sorting comes after any GROUP BY and before LIMIT.
                    WdEncodeConditionResolver.ResolverEncodeSort(queryCondition, sqlParam, mainTable, allFields);
                }

                // The paging values go straight into the text as offset and row count, exactly as
                // in ResolverQuerySql.
                sqlParam.Append(string.Format(" LIMIT {0},{1} ;", queryCondition.Current, queryCondition.Psize));
                return new WdSqlParam()
                {
                    Sql = sqlParam.ToString(),
                    Params = sqlParams,
                    DbName = mainTable.JoinDb.Name
                };
            }

            return null;
        }

    }
}
